/*
 * Sets up the chosen level and runs its countdown. Start activates the level object, takes the
 * time limit for the mission mode, places the player, stops the music and types the level's
 * objective text one character at a time. The OK button appears only after typing ends; its Done
 * handler starts the timer, shows the gameplay panel, starts in-game music and enables the level's
 * EnemyController. Update counts down and calls UIManager.GameOver once when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelManager : MonoBehaviour
{
    public GameObject[] TotalLevelList;
    public GameObject[] PlayerPos;
    public GameObject Player;

    public float[] Timer1;
    public float[] Timer2;
    public float[] Timer3;
    public float _CurrentLevelTime;

    private bool gameOver;
    public Text timerText;
    public GameObject ObjectivePanel;
    public GameObject GamePlayPanel;
    public GameObject okbutton;
    public string[] LevelObj;
    string story;
    public Text LevelObjtxt;
    SoundController soundController;

    int MissionMode;
    int selectedLevelNo;
    bool timeStart;

    private void Awake()
    {
       

    }
 
    // Use this for initialization
    private void Start()
    {
        GamePlayPanel.SetActive(false);
        okbutton.SetActive(false);
        ObjectivePanel.SetActive(true);
        gameOver = false;

        selectedLevelNo = UIController.SelectedLevel;
        MissionMode = UIController.SelectedMissionMode;

        // Level numbers are 1-based, so level 1 uses element 0 of every per-level array here.
        TotalLevelList[selectedLevelNo - 1].SetActive(true);

        // A mission mode other than 1 to 3 keeps the _CurrentLevelTime set in the inspector.
        if (MissionMode == 1)
            _CurrentLevelTime = Timer1[selectedLevelNo - 1];
        else if (MissionMode == 2)
            _CurrentLevelTime = Timer2[selectedLevelNo - 1];
        else if (MissionMode == 3)
            _CurrentLevelTime = Timer3[selectedLevelNo - 1];

        Player.transform.position = PlayerPos[selectedLevelNo - 1].transform.position;
        Player.transform.rotation = PlayerPos[selectedLevelNo - 1].transform.rotation;

        soundController = FindObjectOfType<SoundController>();
        soundController.StopMusicCheck();

        story = LevelObj[selectedLevelNo - 1];

        // Stopping earlier coroutines ensures only one typing coroutine writes to the objective
        // text.
        StopAllCoroutines();

        StartCoroutine(PlayText());
    }

    // Update is called once per frame
    private void Update()
    {
        // The clock only runs after Done sets timeStart, so time spent reading the objective is
        // not counted.
        if (timeStart)
        {
        // The last subtraction can take the value slightly below zero; it is set back to 0 once
        // game over fires.
        if (_CurrentLevelTime > 0)
            _CurrentLevelTime -= Time.deltaTime;

        // The cast truncates to whole seconds, e.g. 12.7 shows as 12.
        int seconds = (int)_CurrentLevelTime;
        timerText.text = string.Empty + seconds;

            // The gameOver flag makes the game-over call and sound happen once, even though Update
            // keeps running.
            if (_CurrentLevelTime <= 0 && !gameOver)
            {
                FindObjectOfType<UIManager>().GameOver();
                soundController.GameOverSound();
                _CurrentLevelTime = 0;
                gameOver = true;
            }
        }
    }

    public void Done()
    {
        timeStart = true;
        ObjectivePanel.SetActive(false);
        GamePlayPanel.SetActive(true);
        soundController.ButtonSoundPlay();
        soundController.IngameMusicPlay();
        // Enemies stay disabled until the objective is dismissed.
        TotalLevelList[selectedLevelNo - 1].GetComponentInChildren<EnemyController>().enabled = true;
    }

    IEnumerator PlayText()
    {
        soundController.LevelObjectiveSound(selectedLevelNo - 1);
        LevelObjtxt.text = string.Empty;

        foreach (char c in story)
        {
            print("im in foreach");
            LevelObjtxt.text += c;
            soundController.TypeWriterSound();
            // At 0.09 s per character, a 50-character objective takes about 4.5 s to type.
            yield return new WaitForSeconds(0.09f);
        }
        print("im out foreach");

        // The OK button is shown only after the full text is typed, so Done cannot be reached
        // through it any earlier.
        okbutton.SetActive(true);

        yield return null;
    }
}
