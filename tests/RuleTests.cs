/*
 * Each test seeds the game's static settings, UIController statics or PlayerPrefs keys, and then
 * calls the game code or loads a scene through the SceneTest helpers Load, Find, Frame and
 * Printed. The code under test reads that state when it is called or when the scene starts, so the
 * seeding must come first. PlayerPrefs persists across calls, so a test sets the keys its
 * assertions depend on before acting.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: settings, cash, unlocks, stars, lucky levels, fees and energy.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void SoundControllerObeysTheMusicAndSoundSettings()
    {
        // A setting of 1 turns playback off, as the first asserts show: no music plays and no
        // button sound is recorded. Setting both to 0 lets music and effects play.
        Constants.setMusic(1);
        Constants.setSound(1);
        Load("Splash");
        var sound = Find<SoundController>();
        Assert.False(Music.isPlaying);
        sound.ButtonSoundPlay();
        Assert.Null(Effects.lastShot);

        Constants.setMusic(0);
        Constants.setSound(0);
        sound.IngameMusicPlay();
        Assert.True(Music.isPlaying);
        Assert.Same(sound.ingameMusic, Music.clip);
        sound.LevelObjectiveSound(4);
        Assert.Same(sound.levelObjectiveSounds[4], Effects.lastShot);
        sound.StopMusicCheck();
        Assert.False(Music.isPlaying);
    }

    [Fact]
    public void CashAddsUpAndNeverGoesBelowZero()
    {
        Constants.SetTotalCash(30);
        // SetTotalCash adds to the stored total rather than replacing it, so 30 and then 20 gives
        // 50.
        Constants.SetTotalCash(20);
        Assert.Equal(50, Constants.GetTotalCash());
        // Consuming 70 from 50 leaves 0 rather than -20.
        Constants.ConsumeTotalCash(70);
        Assert.Equal(0, Constants.GetTotalCash());
    }

    [Fact]
    public void LevelUnlocksOnlyFromTheFurthestAndNeverPastTen()
    {
        UIController.SelectedMissionMode = 2;
        PlayerPrefs.SetInt("MissionMode_2", 3);
        // The unlock count advances only when the selected level equals the furthest unlocked one.
        // Level 2 with 3 unlocked leaves 3, and level 3 moves it to 4.
        UIController.SelectedLevel = 2;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(3, LevelSelection.GetTotalUnlockLevels());
        UIController.SelectedLevel = 3;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(4, LevelSelection.GetTotalUnlockLevels());

        PlayerPrefs.SetInt("MissionMode_2", 10);
        // At the top level the count stays at 10 instead of becoming 11.
        UIController.SelectedLevel = 10;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(10, LevelSelection.GetTotalUnlockLevels());
    }

    [Fact]
    public void StarsAreSavedOnlyWhenBeatenAndCappedAtThree()
    {
        UIController.SelectedLevel = 5;
        PlayerPrefs.SetInt("MissionModeStars_1_5", 2);
        // A worse result keeps the saved value, so 1 star against a saved 2 leaves 2, while 3
        // stars replace it.
        UIController.LevelStar = 1;
        LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
        Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(5));
        UIController.LevelStar = 3;
        LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
        Assert.Equal(3, LevelSelection.GetTotalStarsInEachLevel(5));
    }

    [Fact]
    public void LuckyLevelIsTheFirstUnclaimedFromTheLevelOnAndClaimingStopsAtTheLast()
    {
        PlayerPrefs.SetInt("luckyLevelStatus0", 1);
        UIController.SelectedLevel = 5;
        Load("GamePlay");
        Find<UIManager>().LevelComplete();
        // One frame passes so the panel opened by LevelComplete can fill in its bonus text and
        // button state.
        Frame();
        var bonus = Find<GameStatePanel>();
        Assert.Equal("on Level: 6", bonus.ref_BonusText.text);
        Assert.False(bonus.ref_Bonus_btn.interactable);

        // With statuses 0 and 1 claimed, finishing level 9 enables the claim button.
        PlayerPrefs.SetInt("luckyLevelStatus1", 1);
        UIController.SelectedLevel = 9;
        Load("GamePlay");
        Find<UIManager>().LevelComplete();
        Frame();
        bonus = Find<GameStatePanel>();
        Assert.True(bonus.ref_Bonus_btn.interactable);
        // Claiming sets the next status flag to 1, and the text then points at level 9 with a
        // capital O.
        bonus.disableCongratsPanel();
        Assert.Equal(1, PlayerPrefs.GetInt("luckyLevelStatus2"));
        Assert.Equal("On Level: 9", bonus.ref_BonusText.text);
    }

    [Fact]
    public void SkipFeeNeedsARunningTimerAndIsPaidByExactlyTen()
    {
        PlayerPrefs.SetInt("TotalCash", 10);
        Load("GamePlay");
        var ui = Find<UIManager>();

        // Without the task timer shown, skipping charges nothing. After TaskTimerShow, the fee
        // takes the whole 10.
        ui.SkipToContinueClick();
        Assert.Equal(10, Constants.GetTotalCash());
        ui.TaskTimerShow();
        ui.SkipToContinueClick();
        Assert.Equal(0, Constants.GetTotalCash());
    }

    [Fact]
    public void LevelCompleteMayRepeatButEnergyStaysAtTen()
    {
        PlayerPrefs.SetFloat("Energy", 10);
        Load("GamePlay");
        var ui = Find<UIManager>();

        // A repeated LevelComplete logs the analytics event again, but energy already at 10 is not
        // raised.
        ui.LevelComplete();
        ui.LevelComplete();
        Assert.Equal(2, Printed("analytics: LevelCompleteScreen"));
        Assert.Equal(10, PlayerPrefs.GetFloat("Energy"));
    }
}
