/*
 * Level-select screen for the current mission mode. Progress is stored in PlayerPrefs under
 * "MissionMode_" plus the mode, which holds the number of unlocked levels, and "MissionModeStars_"
 * plus the mode and level, which holds 0 to 3 stars. CheckToUpdateLevelsUnlock locks all ten level
 * buttons, then unlocks the first N and shows their saved stars. LevelsClick shows as many
 * objective rows as the mode's table lists and records the level. PlayBtnClicked spawns a loading
 * object that loads GamePlay. The static helpers are also used by LevelCompleteUI to save
 * progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Holds the star objects of one level button; index i matches level i+1, and each level uses
    /// three stars.
    /// </summary>
    [System.Serializable]
    public class Stars
    {
        public string name;
        public GameObject[] totalStar;
    }

    public Stars[] levelwiseStars;
    public GameObject[] levelList;
    public Sprite[] LevelImgList;
    private int levelImgIndex;
    public GameObject[] totalObjectivesList;

    public GameObject LevelUIPanel;
    UIController uiController;
    SoundController soundController;

    public GameObject playBtn;
    public GameObject loadingObj;

    /// <summary>
    /// Objective counts for levels 1 to 10 in each mode, indexed by level number minus one.
    /// </summary>
    int[] EasyModeNoOfTask = { 1, 2, 2, 2, 2, 2, 3, 3, 3, 3 };
    int[] MediumModeNoOfTask = { 2, 2, 3, 3, 3, 3, 4, 4, 4, 4 };
    int[] HardModeNoOfTask = { 3, 3, 3, 4, 4, 4, 4, 4, 4, 4 };

    private void OnEnable()
    {
    }

    // Use this for initialization
    private void Start()
    {
        Initialize();
        CheckToUpdateLevelsUnlock();
        uiController = FindObjectOfType<UIController>();
        soundController = FindObjectOfType<SoundController>();
        soundController.MenuMusicPlay();
    }

    void Initialize()
    {
        // Creating the key with 1 makes level 1 playable on the first visit to a mode.
        string val = "MissionMode_" + UIController.SelectedMissionMode;

        if (!PlayerPrefs.HasKey(val))
        {
            PlayerPrefs.SetInt(val, 1);
        }
    }

    /// <summary>
    /// GetInt without a default returns 0 when the key is missing, which only happens before
    /// Initialize has run for that mode.
    /// </summary>
    public static int GetTotalUnlockLevels()
    {
        return PlayerPrefs.GetInt("MissionMode_" + UIController.SelectedMissionMode);
    }

    public static void SetTotalUnlockLevels()
    {
        // Unlocks only when the finished level is the highest one unlocked and below 10. For
        // example, with 4 unlocked, finishing level 4 stores 5, while replaying level 2 changes
        // nothing.
        if (UIController.SelectedLevel < 10 && UIController.SelectedLevel == GetTotalUnlockLevels())
        {
            PlayerPrefs.SetInt("MissionMode_" + UIController.SelectedMissionMode, GetTotalUnlockLevels() + 1);
        }
    }

    public static int GetTotalStarsInEachLevel(int levelno)
    {
        return PlayerPrefs.GetInt("MissionModeStars_" + UIController.SelectedMissionMode + "_" + levelno, 0);
    }

    /// <summary>
    /// Adds newVal to the saved count and caps the result at 3. For example, a saved 1 plus a
    /// LevelStar of 2 stores 3. Nothing is saved unless LevelStar beats the saved count.
    /// </summary>
    public static void SetTotalStarsInEachLevel(int newVal)
    {
        if (UIController.LevelStar > GetTotalStarsInEachLevel(UIController.SelectedLevel))
        {
            int val = GetTotalStarsInEachLevel(UIController.SelectedLevel);
            val = val + newVal;
            if (val > 3)
                val = 3;
            PlayerPrefs.SetInt("MissionModeStars_" + UIController.SelectedMissionMode + "_" + UIController.SelectedLevel, val);
        }
    }

    void DisableAllStars()
    {
        // The loops assume ten levels with three stars each.
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                levelwiseStars[i].totalStar[j].SetActive(false);
            }
        }
    }

    //Level UI Unlock In Each Mission
    public void CheckToUpdateLevelsUnlock()
    {
        Initialize();

        int unlockedLevelNo = 0;
        int starCounter = 0;


        // Every button starts locked with sprite 3; the unlocked ones are then restyled below.
        for (int i = 0; i < 10; i++)
        {
            levelList[i].GetComponent<Button>().interactable = false;
            levelList[i].GetComponent<Image>().sprite = LevelImgList[3];
        }
        // Read after Initialize, so the count is at least 1.
        unlockedLevelNo = GetTotalUnlockLevels();

        DisableAllStars();
        levelImgIndex = 0;

        for (int i = 0; i < unlockedLevelNo; i++)
        {
            levelList[i].GetComponent<Image>().sprite = LevelImgList[levelImgIndex];
            levelList[i].GetComponent<Button>().interactable = true;
            levelList[i].GetComponent<Image>().SetNativeSize();

            // Sprite indices cycle 0, 1, 2, 0, ... across the unlocked levels.
            if (levelImgIndex == 2)
                levelImgIndex = 0;
            else
                levelImgIndex++;

            // Star keys use 1-based level numbers, hence i + 1.
            starCounter = GetTotalStarsInEachLevel(i + 1);

            for (int j = 0; j < starCounter; j++)
            {
                levelwiseStars[i].totalStar[j].SetActive(true);
            }
        }
    }

    //All Levels Buttons On Level UI
    public void LevelsClick(int val)
    {
        // val is the 1-based level number, used both for the task tables and as the selected
        // level.
        LevelObjectiveDescription(val);
        UIController.SelectedLevel = val;
        playBtn.SetActive(true);
        soundController.ButtonSoundPlay();
    }

    public void PlayBtnClicked()
    {
        soundController.ButtonSoundPlay();
        UIController objUIController = FindObjectOfType<UIController>();
        GameObject obj = Instantiate(loadingObj);
        obj.GetComponent<Loading>().levelName("GamePlay");
        // Passing false keeps the loading object's local layout rather than its world position
        // under the UIController.
        obj.transform.SetParent(objUIController.gameObject.transform, false);

        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.EveryLoadingScreen();
            IntegrationManager.Instance.HideBanner();
        }
    }

    //Level UI Back Button
    public void BackBtnClicked()
    {
        // The objective rows are hidden after a 0.1 s delay, while the panel moves and tweens
        // immediately.
        StartCoroutine(WaitForDelay(0));
        // The panel is snapped to x = 440 before the tween plays, keeping its current y.
        LevelUIPanel.transform.localPosition = new Vector2(440, LevelUIPanel.transform.localPosition.y);
        uiController.PlayTweenAnim(2);
        playBtn.SetActive(false);
        soundController.ButtonSoundPlay();
    }

    IEnumerator WaitForDelay(int val)
    {
        yield return new WaitForSeconds(0.1f);

        switch (val)
        {
            case 0:

                for (int i = 0; i < totalObjectivesList.Length; i++)
                {
                    totalObjectivesList[i].SetActive(false);
                }
                break;

            default:
                break;
        }
    }

    void LevelObjectiveDescription(int val)
    {
        int totalObjectiveNo = 0;

        // A mode outside 1 to 3 leaves the count at 0, so no objective rows are shown.
        if (UIController.SelectedMissionMode == 1)
            totalObjectiveNo = EasyModeNoOfTask[val - 1];
        else if (UIController.SelectedMissionMode == 2)
            totalObjectiveNo = MediumModeNoOfTask[val - 1];
        else if (UIController.SelectedMissionMode == 3)
            totalObjectiveNo = HardModeNoOfTask[val - 1];
        

        // Every row is hidden first, so a level with fewer tasks than the previous one does not
        // leave extra rows visible.
        for (int i = 0; i < totalObjectivesList.Length; i++)
        {
            totalObjectivesList[i].SetActive(false);
        }


        for (int i = 0; i < totalObjectiveNo; i++)
        {
            totalObjectivesList[i].SetActive(true);
        }

    }
}
