/*
 * Shared button handlers for the pause and end-of-level panels. Subclasses inherit Resume, Replay
 * and Home. Each plays a button sound when a SoundController exists and sets the time scale back
 * to 1. Resume then hides this panel, while Replay and Home load a scene asynchronously. Start
 * caches the SoundController and UIManager found in the scene, so these handlers depend on it
 * having run; subclasses that override Start must call base.Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseUI : MonoBehaviour
{
    private SoundController soundController;
    private UIManager uiManager;

    private void OnEnable()
    {
    }

    // Use this for initialization
    protected virtual void Start()
    {
        soundController = FindObjectOfType<SoundController>();
        uiManager = FindObjectOfType<UIManager>();
    }

    //Resume Button On Pause UI
    public void Resume()
    {
        if (soundController != null)
            soundController.ButtonSoundPlay();

        uiManager.MainCamStatus(true);
        // Setting the time scale back to 1 restarts physics and time-scaled updates before the
        // pause panel is hidden.
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    //Replay button During Level Complete
    public void Replay()
    {
        if (soundController != null)
            soundController.ButtonSoundPlay();

        // The time scale is reset before the load so the next scene does not start frozen.
        Time.timeScale = 1f;
        // Reloads the scene at the current build index, so Replay restarts the same level.
        SceneManager.LoadSceneAsync(Application.loadedLevel);

        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.ReplayButton();
        }
    }

    //Home button During Level Complete
    public void Home()
    {
        if (soundController != null)
            soundController.ButtonSoundPlay();

        Time.timeScale = 1f;
        SceneManager.LoadSceneAsync("MainMenu");

        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.HomeButton();
            IntegrationManager.Instance.ShowBanner();
        }
    }
}
