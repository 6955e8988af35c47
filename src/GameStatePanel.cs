/*
 * Runs the lucky-level bonus on a level panel. On start it finds the first entry in luckyLevels
 * that is at or above the selected level and has not yet been claimed, and shows that level
 * number. On the level-clear panel, when the selected level is that lucky level, the bonus button
 * is enabled, the hand pointer shown and the lock hidden. showRewardPOP grants random gold through
 * Constants and opens the congrats panel. disableCongratsPanel then saves the claim under
 * "luckyLevelStatus" plus the index, moves to the next lucky level and locks the button again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameStatePanel : MonoBehaviour
{
    public GameObject ref_HandPointing;
    public AudioClip CoinSound;
    public int[] luckyLevels;
    int selectedLevel;
    int levelStatus;

    int currentLuckyLevel;
    public Text ref_BonusText;
    public Text ref_bonusMsg;
    public Button ref_Bonus_btn;
    public GameObject ref_congratsPanel;
    public Image ref_Locker;
    public Image ref_inventory;
    public Sprite[] ref_inventorySprites;
    int luckyNo;
    int luckyIndex;
    public bool isLevelClearState;
    SoundController soundController;

    /// <summary>
    /// Scans in array order and stops at the first match. For example, with luckyLevels {3,6,9},
    /// level 5 selected and index 1 unclaimed, it picks 6. If nothing matches, luckyIndex stays 0
    /// and the label is left unchanged.
    /// </summary>
    void setLuckyLevelStatus()
    {
        selectedLevel = UIController.SelectedLevel;
        for (int i = 0; i < luckyLevels.Length; i++)
        {

            levelStatus = PlayerPrefs.GetInt("luckyLevelStatus" + i, 0);
            if (selectedLevel <= luckyLevels[i] && levelStatus == 0)
            {
                luckyIndex = i;
                currentLuckyLevel = luckyLevels[i];
                ref_BonusText.text = "on Level: " + currentLuckyLevel;
                updateBonusStatus();
                break;
            }
        }

    }

    void updateBonusStatus()
    {
        // Only the level-clear instance can unlock the bonus, so the same panel used elsewhere
        // just shows the upcoming lucky level.
        if (!isLevelClearState)
            return;

        if (selectedLevel == luckyLevels[luckyIndex])
        {
            ref_Bonus_btn.interactable = true;
            if (ref_HandPointing != null)
            {
                ref_HandPointing.SetActive(true);

            }
            if (ref_Locker != null)
            {
                ref_Locker.enabled = false;
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        setLuckyLevelStatus();
        soundController = FindObjectOfType<SoundController>();
    }

    public void openStore()
    {
        FindObjectOfType<UIManager>().storeUI.SetActive(true);
    }

    public void showRewardPOP()
    {
        // The upper bound is exclusive. With 4 sprites, luckyNo is 1 to 3 and the sprite index is
        // 0 to 2. Only values 1, 2 and 3 set a message and add cash; any higher value only changes
        // the sprite.
        luckyNo = UnityEngine.Random.Range(1, ref_inventorySprites.Length);
        Debug.Log("HELLO " + luckyNo);
        ref_inventory.sprite = ref_inventorySprites[luckyNo - 1];
        if (luckyNo == 1)
        {
            ref_bonusMsg.text = "You have been awarded with 100 Gold";
            Constants.SetTotalCash(100);
        }
        if (luckyNo == 2)
        {
            ref_bonusMsg.text = "You have been awarded with 150 Gold";
            Constants.SetTotalCash(150);
        }

        if (luckyNo == 3)
        {
            ref_bonusMsg.text = "You have been awarded with 200 Gold";
            Constants.SetTotalCash(200);
        }

        ref_congratsPanel.SetActive(true);
    }

    public void disableCongratsPanel()
    {
        // Saving the claim flag makes setLuckyLevelStatus skip this lucky level on later visits.
        PlayerPrefs.SetInt("luckyLevelStatus" + luckyIndex, 1);
        luckyIndex++;
        // After the last lucky level, the index stays on the final entry, so the label keeps
        // showing that level.
        if (luckyIndex >= luckyLevels.Length)
        {
            luckyIndex = luckyLevels.Length - 1;
        }
        currentLuckyLevel = luckyLevels[luckyIndex];
        ref_BonusText.text = "On Level: " + currentLuckyLevel;
        ref_Bonus_btn.interactable = false;
        ref_congratsPanel.SetActive(false);
        if (ref_HandPointing != null)
        {
            ref_HandPointing.SetActive(false);

        }
        if (ref_Locker != null)
        {
            ref_Locker.enabled = true;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    //Reward Panel before level complete
    public void bonusClick()
    {
        if (soundController != null)
            soundController.ButtonSoundPlay();
        ref_congratsPanel.SetActive(true);
    }

}
