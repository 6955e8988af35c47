/*
 * Level-complete panel. When it is enabled, Energy gains one point while it is below 10. Start
 * adds a star unless the player died during the level, unlocks the next level and saves the star
 * count if it improved. It then shows the level, star and ring bonuses and adds their total to the
 * saved TotalScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : BaseUI
{
    public Text levelBonus_lbl;
    public Text starCollectBonus_lbl;
    public Text ringBonus_lbl;
    public Text totalBonus_lbl;

    private int levelBonus;
    private int starBonus;
    private int ringBonus;

    private int totalBonus;

    public GameObject doubleBonusBtn;
    public AudioClip scoreCounter_Clip;


    private void OnEnable()
    {
        print("Total Energy " + PlayerPrefs.GetFloat("Energy"));
        // Energy is raised only while below 10. For example, 9 becomes 10, and further enables
        // leave it there.
        if (PlayerPrefs.GetFloat("Energy") < 10)
        {
            PlayerPrefs.SetFloat("Energy", PlayerPrefs.GetFloat("Energy") + 1);
        }
    }

    // Use this for initialization
    protected override void Start()
    {
        // base.Start caches the SoundController and UIManager that Home and Replay use.
        base.Start();
        if (!UIManager.isPlayerDieOnce)
            UIController.LevelStar = UIController.LevelStar + 1;

        LevelSelection.SetTotalUnlockLevels();
        // The star record only ever rises; a worse replay leaves the saved count alone.
        if (LevelSelection.GetTotalStarsInEachLevel(UIController.SelectedLevel) < UIController.LevelStar)
            LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);


        UpdateUI();
    }

    private void UpdateUI()
    {
        levelBonus = 100;

        if (UIManager.isStarCollect)
            starBonus = 50;
        else
            starBonus = 0;

        // Each ring crossed is worth 5. For example, a collected star and 6 rings give 100 + 50 +
        // 30 = 180 in total.
        ringBonus = UIManager.RingCrossingCounter * 5;

        totalBonus = levelBonus + starBonus + ringBonus;

        levelBonus_lbl.text = string.Empty + levelBonus;
        starCollectBonus_lbl.text = string.Empty + starBonus;
        ringBonus_lbl.text = string.Empty + ringBonus;
        totalBonus_lbl.text = string.Empty + totalBonus;

        // The total is added to the cumulative score each time this panel starts, not stored as a
        // per-level best.
        Constants.SetTotalScore(totalBonus);
    }

    //For Next Button On Level Complete UI
    public void NextPressed()
    {
        Time.timeScale = 1;
        Home();
    }
}
