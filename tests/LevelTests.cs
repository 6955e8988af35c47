/*
 * Exercises the GamePlay scene through the SceneTest helpers, checking saved values, visible UI
 * and log lines for level start, clock, pause, game over, level complete, lucky bonus, task popups
 * and the traffic car. Static selections such as UIController.SelectedLevel are set before Load,
 * button handlers are called directly, and Wait or Frame moves game time. A scene requested by a
 * handler only appears after the next Frame, because StandIn runs pending loads at the start of a
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The GamePlay scene's screens.</summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// Covers mode 1 with the last level and mode 3 with an early one, so both timer tables are
    /// read.
    /// </summary>
    [Theory]
    [InlineData(1, 10)]
    [InlineData(3, 2)]
    public void LevelStartsAtItsPlaceWithItsTimeAndTypedObjective(int mode, int levelNo)
    {
        // These statics are set before the loads that read them, and MainMenu is loaded first so
        // GamePlay is entered from the menu.
        UIController.SelectedMissionMode = mode;
        UIController.SelectedLevel = levelNo;
        Load("MainMenu");
        Load("GamePlay");
        var level = Find<LevelManager>();

        // Exactly one of the ten level roots is active, at index levelNo - 1, so level 10 shows
        // index 9.
        Assert.Equal(new[] { levelNo - 1 }, Enumerable.Range(0, 10).Where(i => level.TotalLevelList[i].activeSelf));
        Assert.Equal(level.PlayerPos[levelNo - 1].transform.position, level.Player.transform.position);
        Assert.Equal(level.PlayerPos[levelNo - 1].transform.rotation.eulerAngles, level.Player.transform.rotation.eulerAngles);
        // Mode 1 reads Timer1 and mode 3 reads Timer3, both at levelNo - 1.
        Assert.Equal((mode == 1 ? level.Timer1 : level.Timer3)[levelNo - 1], level._CurrentLevelTime);
        Assert.False(Music.isPlaying);
        // Straight after loading, the objective has typed a single character with the typewriter
        // sound. Three seconds later it holds the full LevelObj text and the OK button shows.
        Assert.Equal(1, level.LevelObjtxt.text.Length);
        Assert.Equal("typeWriterSound", Effects.lastShot.name);
        Assert.False(level.okbutton.activeSelf);
        Assert.Equal("Proceed to the Paint Booth", TextOf("gameTotalTask_txt"));
        Assert.Equal(1, PlayerPrefs.GetInt("rate_us_popUp"));

        Wait(3);
        Assert.Equal(level.LevelObj[levelNo - 1], level.LevelObjtxt.text);
        Assert.True(level.okbutton.activeSelf);
    }

    /// <summary>
    /// Mode 3 level 1 shows 58 after 1.5 seconds and 0 after 61.5, so both strings depend on
    /// Timer3[0] and on how the remaining time is turned into text.
    /// </summary>
    [Fact]
    public void DoneStartsTheClockWhichEndsInOneGameOver()
    {
        UIController.SelectedMissionMode = 3;
        Load("GamePlay");
        var level = Find<LevelManager>();
        Wait(3);

        level.Done();
        Assert.False(level.ObjectivePanel.activeSelf);
        Assert.True(level.GamePlayPanel.activeSelf);
        Assert.Equal("ingameMusic", Music.clip.name);
        Assert.True(Music.isPlaying);
        Assert.True(level.TotalLevelList[0].GetComponentInChildren<EnemyController>().enabled);

        Wait(1.5f);
        Assert.Equal("58", level.timerText.text);
        Wait(60);
        Assert.Equal("0", level.timerText.text);
        Assert.True(Find<UIManager>().gameOver.activeSelf);
        // Printed counts log lines, so 1 means that reaching 0 reports the game-over screen once.
        Assert.Equal(1, Printed("analytics: GameOverScreen"));
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestoresIt()
    {
        Load("GamePlay");
        var level = Find<LevelManager>();
        var ui = Find<UIManager>();
        level.Done();

        // GamePause sets timeScale to 0, and StandIn.Frame multiplies each frame's seconds by
        // timeScale, so two seconds of Wait leave the clock unchanged.
        ui.GamePause();
        Assert.Equal(0, Time.timeScale);
        Assert.False(ui.mainCam.activeSelf);
        Assert.True(ui.pause.activeSelf);
        float left = level._CurrentLevelTime;
        Wait(2);
        Assert.Equal(left, level._CurrentLevelTime);

        // Resume lives on BaseUI. After it, one second of Wait removes one second from the clock,
        // checked to two decimal places.
        Find<BaseUI>().Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui.mainCam.activeSelf);
        Assert.False(ui.pause.activeSelf);
        Wait(1);
        Assert.Equal(left - 1, level._CurrentLevelTime, 2);
    }

    [Fact]
    public void GameOverComesOnceAndAReplayKeepsTheDeathUntilTheMenu()
    {
        UIController.SelectedLevel = 3;
        Load("GamePlay");
        var ui = Find<UIManager>();

        // The second GameOver adds nothing: one analytics line and one ad line in total.
        ui.GameOver();
        ui.GameOver();
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.gameOver.activeSelf);
        Assert.Equal("gameOverSound", Effects.lastShot.name);
        Assert.Equal(1, Printed("analytics: GameOver Failed  level 3"));
        Assert.Equal(1, Printed("ad: GameFailPanel"));

        // RestartGame only requests GamePlay. The Frame after it performs the load.
        Find<GameOverUI>().RestartGame();
        Frame();
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(1, Time.timeScale);
        Find<UIManager>().LevelComplete();
        Frame();
        // A replay straight after a game over completes with one star. After Home and a fresh
        // GamePlay, the same completion gives two.
        Assert.Equal(1, UIController.LevelStar);

        Find<LevelCompleteUI>().Home();
        Frame();
        Assert.Equal("MainMenu", Scene);
        Load("GamePlay");
        Find<UIManager>().LevelComplete();
        Frame();
        Assert.Equal(2, UIController.LevelStar);
    }

    [Fact]
    public void LevelCompleteRefillsEnergyUnlocksSavesStarsAndAddsTheBonus()
    {
        PlayerPrefs.SetInt("MissionMode_1", 2);
        PlayerPrefs.SetFloat("Energy", 3);
        PlayerPrefs.SetInt("TotalScore", 10);
        UIController.SelectedLevel = 2;
        Load("GamePlay");
        // These statics feed the bonus. A collected star gives 50, and 8 rings give 40 at 5 each.
        UIManager.isStarCollect = true;
        UIManager.RingCrossingCounter = 8;

        Find<UIManager>().LevelComplete();
        Frame();
        Assert.Equal(0, Time.timeScale);
        // Completion adds one energy (3 to 4), unlocks level 3 of mode 1 and saves 2 stars for
        // level 2.
        Assert.Equal(4, PlayerPrefs.GetFloat("Energy"));
        Assert.Equal(3, PlayerPrefs.GetInt("MissionMode_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("MissionModeStars_1_2"));
        // The labels read 100 + 50 + 40 = 190. The saved score of 10 plus 190 gives the 200 read
        // back.
        Assert.Equal(new[] { "100", "50", "40", "190" }, new[] { "levelBonus_lbl", "starCollectBonus_lbl", "ringBonus_lbl", "totalBonus_lbl" }.Select(TextOf));
        Assert.Equal(200, Constants.GetTotalScore());

        Find<LevelCompleteUI>().NextPressed();
        Frame();
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LuckyLevelUnlocksItsBonusAndClaimingMovesOn()
    {
        PlayerPrefs.SetInt("luckyLevelStatus0", 1);
        PlayerPrefs.SetInt("TotalCash", 5);
        UIController.SelectedLevel = 6;
        Load("GamePlay");
        var ui = Find<UIManager>();
        ui.LevelComplete();
        Frame();
        var bonus = Find<GameStatePanel>();

        Assert.Equal("on Level: 6", bonus.ref_BonusText.text);
        Assert.True(bonus.ref_Bonus_btn.interactable);
        Assert.False(bonus.ref_Locker.enabled);
        Assert.True(bonus.ref_HandPointing.activeSelf);

        bonus.showRewardPOP();
        // The award is the cash gained over the starting 5. The sprite index is reward / 50 - 2,
        // so 100, 150 and 200 give 0, 1 and 2.
        int reward = Constants.GetTotalCash() - 5;
        Assert.Contains(reward, new[] { 100, 150, 200 });
        Assert.Equal("You have been awarded with " + reward + " Gold", bonus.ref_bonusMsg.text);
        Assert.Same(bonus.ref_inventorySprites[reward / 50 - 2], bonus.ref_inventory.sprite);
        Assert.True(bonus.ref_congratsPanel.activeSelf);

        // Closing the congrats panel saves luckyLevelStatus1, moves the text to level 9 and locks
        // the button again.
        bonus.disableCongratsPanel();
        Assert.Equal(1, PlayerPrefs.GetInt("luckyLevelStatus1"));
        Assert.Equal("On Level: 9", bonus.ref_BonusText.text);
        Assert.False(bonus.ref_Bonus_btn.interactable);
        Assert.True(bonus.ref_Locker.enabled);
        Assert.False(bonus.ref_congratsPanel.activeSelf);

        bonus.openStore();
        Assert.True(ui.storeUI.activeSelf);
    }

    [Fact]
    public void TaskMessagesAdvanceAndTheDescriptionSlides()
    {
        Load("GamePlay");
        var ui = Find<UIManager>();

        // The task text starts at the paint booth, as the first test shows, and one call moves it
        // to the wash bay.
        ui.UIGameTotalTask();
        Assert.Equal("Proceed to the Wash and Vacuum Bay", ui.gameTotalTask_txt.text);

        ui.PopUpShow_TaskDesciptionPanel(1, "Hi,\n Car Washing Start");
        Wait(1.5f);
        Assert.Equal(ui.taskDesPanel.to, ui.taskDesPanel.transform.localPosition);
        Assert.Equal("Hi,\n Car Washing Start", ui.msgTaskDoing.text);
        ui.PopUpShow_TaskDesciptionPanel(0, "");
        Wait(1.5f);
        Assert.Equal(ui.taskDesPanel.from, ui.taskDesPanel.transform.localPosition);
    }

    [Fact]
    public void TaskTimerCountsDownAndSkippingCostsTenGold()
    {
        PlayerPrefs.SetInt("TotalCash", 15);
        Load("GamePlay");
        var ui = Find<UIManager>();

        // The start value is only known to lie between 4 and 8, so the next check is relative to
        // it.
        ui.TaskTimerShow();
        Frame();
        int shown = int.Parse(ui.eachTaskTimer_txt.text);
        Assert.InRange(shown, 4, 8);
        Wait(1);
        Assert.Equal(shown - 1, int.Parse(ui.eachTaskTimer_txt.text));
        // A skip with 15 gold costs 10 and closes the panel. With 5 left, a skip changes nothing,
        // and the timer runs down to 0 and closes the panel itself.
        ui.SkipToContinueClick();
        Frame();
        Assert.Equal(5, Constants.GetTotalCash());
        Assert.False(ui.taskTimerPanel.activeSelf);

        ui.TaskTimerShow();
        ui.SkipToContinueClick();
        Frame();
        Assert.Equal(5, Constants.GetTotalCash());
        Assert.True(ui.taskTimerPanel.activeSelf);
        Wait(10);
        Assert.False(ui.taskTimerPanel.activeSelf);
        Assert.Equal("0", ui.eachTaskTimer_txt.text);
    }

    [Fact]
    public void CrashPopupComesFourSecondsLaterAndNamedPopupsWait()
    {
        Load("GamePlay");
        var ui = Find<UIManager>();

        // Waits of 3.9 and 4.1 seconds bracket the four-second delay. The same bracketing is then
        // used for a one-second named delay.
        ui.VideoPopUpDelay();
        Wait(3.9f);
        Assert.False(ui.crashPopUp.activeSelf);
        Wait(0.2f);
        Assert.True(ui.crashPopUp.activeSelf);
        Assert.False(ui.vehiclesBtn.activeSelf);

        ui.crashPopUp.SetActive(false);
        ui.DelayPopUpShow("WatchVideoPopUpShow", 1);
        Wait(0.9f);
        Assert.False(ui.crashPopUp.activeSelf);
        Wait(0.2f);
        Assert.True(ui.crashPopUp.activeSelf);
    }

    [Fact]
    public void SteeringPickerSavesAndHides()
    {
        Load("GamePlay");
        var settings = Find<VehicleSettings>();

        // ControlSelection deactivates its own object, so the object is set active again before
        // the second choice.
        settings.ControlSelection("buttons");
        Assert.Equal("buttons", Constants.GetVehicleControl());
        Assert.False(settings.gameObject.activeSelf);
        settings.gameObject.SetActive(true);
        settings.ControlSelection("tilt");
        Assert.Equal("tilt", Constants.GetVehicleControl());
    }

    [Fact]
    public void RateUsYesOpensTheStorePageAndOthersClose()
    {
        Load("GamePlay");
        var ui = Find<UIManager>();

        ui.Rate_us.SetActive(true);
        ui.Rateus_Yes();
        Assert.Equal(1, Printed("open url: https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier));
        Assert.Equal(1, PlayerPrefs.GetInt("rate_us_status"));
        Assert.False(ui.Rate_us.activeSelf);

        ui.Rate_us.SetActive(true);
        ui.Rateus_No();
        Assert.False(ui.Rate_us.activeSelf);
        ui.Rate_us.SetActive(true);
        ui.Rateus_Later();
        Assert.False(ui.Rate_us.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("rate_us_status"));
    }

    [Fact]
    public void TrafficCarTakesAListedColourAndItsWheelsStop()
    {
        Load("GamePlay");
        var car = Find<CarColorChange>();
        Assert.Contains(car.bodyMesh.material, car.CarColorList);

        Vector3 turned = car.tweenRotaionList[0].transform.rotation.eulerAngles;
        // The wheels turn at first. After 5.5 seconds every wheel tween is disabled, and a looping
        // TweenRotation holds still only while disabled.
        Wait(0.5f);
        Assert.NotEqual(turned, car.tweenRotaionList[0].transform.rotation.eulerAngles);
        Wait(5);
        Assert.All(car.tweenRotaionList, wheel => Assert.False(wheel.enabled));
        turned = car.tweenRotaionList[0].transform.rotation.eulerAngles;
        Wait(1);
        Assert.Equal(turned, car.tweenRotaionList[0].transform.rotation.eulerAngles);
    }
}
