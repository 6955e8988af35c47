using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen put up over the menu; it loads the named scene.
/// </summary>
public class Loading : MonoBehaviour
{
    public void levelName(string name)
    {
        SceneManager.LoadSceneAsync(name);
    }
}
