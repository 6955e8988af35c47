/*
 * Splash screen that resets the time scale and starts menu music. On the first press of its Next
 * button it loads MainMenu and shows a loading label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SplashUI : MonoBehaviour
{
    private SoundController soundController;
    public Text Loading_txt;
    private bool isSceneClicked;

    // Use this for initialization
    private void Start()
    {
        Time.timeScale = 1;
        soundController = FindObjectOfType<SoundController>();
        soundController.MenuMusicPlay();
        isSceneClicked = false;
    }

    //Next button on Splash Screen
    public void SceneChange()
    {
        // The flag makes repeated presses do nothing, so the scene load is requested only once.
        if (!isSceneClicked)
        {
            SceneManager.LoadScene("MainMenu");
            Loading_txt.text = "Loading...";
            isSceneClicked = true;
        }
    }
}
