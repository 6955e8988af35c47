// Stand-in for the ad, analytics and in-app billing integration: each call prints one line
// naming what it stands for. No purchase is paid.
using System.Runtime.CompilerServices;
using UnityEngine;

public class IntegrationManager : MonoBehaviour
{
    public static IntegrationManager Instance;

    void Awake() { Instance = this; }

    static void Ad([CallerMemberName] string point = null) { Debug.Log("ad: " + point); }

    public void UpdateAnalytics(string screen) { Debug.Log("analytics: " + screen); }

    public void UpdateAnalytics(string category, string action, string label, int level)
    {
        Debug.Log("analytics: " + category + " " + action + " " + label + " level " + level);
    }

    public void GameFailPanel() { Ad(); }
    public void GameCompletePanel() { Ad(); }
    public void GamePausePanel() { Ad(); }
    public void ExitGamePanel() { Ad(); }
    public void SettingsGamePanel() { Ad(); }
    public void EveryLoadingScreen() { Ad(); }
    public void ReplayButton() { Ad(); }
    public void HomeButton() { Ad(); }
    public void ShowBanner() { Debug.Log("banner: shown"); }
    public void HideBanner() { Debug.Log("banner: hidden"); }

    public void Purchase_NonConsumable(string id) { Debug.Log("billing: purchase of " + id + " not paid"); }
    public void Purchase_Consumable(string id) { Debug.Log("billing: purchase of " + id + " not paid"); }
}
