using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    public TweenPosition tweenPos;
    public Text[] listItem;


    // Use this for initialization
    private void Start()
    {
        tweenPos.enabled = true;
        // The slide-in tween restarts from its first position each time the store starts.
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    //Back Button
    public void BackBtnClicked()
    {
        // In the main menu the store is removed; in other scenes it is only hidden so it can be
        // reopened.
        if (SceneManager.GetActiveScene().name == "MainMenu")
            Destroy(gameObject);
        else
            gameObject.SetActive(false);
    }

    //Back Button
    public void Back_BtnClicked()
    {
        gameObject.SetActive(false);
    }

    //Purchase Currency Pack By IAP
    public void CurrencyPack(string val)
    {
        if (IntegrationManager.Instance != null)
            IntegrationManager.Instance.Purchase_Consumable(val);
    }
}
