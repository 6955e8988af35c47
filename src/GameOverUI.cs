using UnityEngine;

/// <summary>
/// Inherits Resume, Replay and Home from BaseUI for the game-over buttons.
/// </summary>
public class GameOverUI : BaseUI
{
    #region Public methods

    private void FixedUpdate()
    {

    }

    //Restart Button On Game Over UI
    public void RestartGame()
    {
        Replay();
    }

    #endregion
}
