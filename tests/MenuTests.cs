/*
 * Exercises the Splash and MainMenu scenes: music, saved totals, mission and level pickers,
 * options, quit, garage, store and popups. Each test seeds PlayerPrefs before Load, calls the
 * handlers directly, and reads the result from UI state, saved values, StandIn flags or the log.
 * Wait and Frame move game time, and a requested scene only appears after the next Frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The splash and the main menu with its garage, options, quit, store and popups.</summary>
public class MenuTests : SceneTest
{
    [Fact]
    public void SplashPlaysMenuMusicAndLoadsTheMenuOnce()
    {
        Load("Splash");
        Assert.True(Music.isPlaying);
        Assert.Equal("menuMusic", Music.clip.name);

        var splash = Find<SplashUI>();
        // StandIn.Request logs one "scene: loading" line per request, so a count of 1 after two
        // calls shows the second call is ignored.
        splash.SceneChange();
        splash.SceneChange();
        Assert.Equal("Loading...", TextOf("Loading_txt"));
        Assert.Equal(1, Printed("scene: loading MainMenu"));
        Frame();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MenuShowsSavedTotalsAndClearsTheDeathFlag()
    {
        PlayerPrefs.SetInt("TotalCash", 250);
        PlayerPrefs.SetInt("TotalScore", 1234);
        PlayerPrefs.SetInt("isPlayerDieOnce", 1);
        // Totals are read from the saved values when the menu loads, and the death flag is reset
        // to 0.
        Load("MainMenu");

        Assert.Equal("250", TextOf("totalCash"));
        Assert.Equal("1234", TextOf("totalScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("isPlayerDieOnce"));
        Assert.Equal(1, Printed("analytics: MainMenuScreen"));
    }

    [Fact]
    public void MissionModeSlidesTheButtonsAwayAndRedrawsItsLevels()
    {
        // Mode 2 is unlocked to level 4 and has stars on levels 1 and 3. Mode 1's stars must not
        // appear in mode 2's view.
        PlayerPrefs.SetInt("MissionMode_2", 4);
        PlayerPrefs.SetInt("MissionModeStars_2_1", 3);
        PlayerPrefs.SetInt("MissionModeStars_2_3", 1);
        PlayerPrefs.SetInt("MissionModeStars_1_1", 2);
        Load("MainMenu");
        var menu = Find<UIController>();
        var levels = Find<LevelSelection>();

        menu.PressedMissionMode(2);
        Wait(1.5f);
        // Each mission button has slid to x = -600 once 1.5 seconds have passed.
        Assert.All(menu.missionModeAnim, tween => Assert.Equal(-600, tween.transform.localPosition.x));
        Assert.Equal(new[] { 0, 1, 2, 0, 3, 3, 3, 3, 3, 3 }, levels.levelList.Select(l => Array.IndexOf(levels.LevelImgList, l.GetComponent<Image>().sprite)));
        // Levels 1 to 4 can be pressed and levels 5 to 10 cannot, matching MissionMode_2 = 4.
        // Every locked level shows LevelImgList[3].
        Assert.Equal(new[] { true, true, true, true, false, false, false, false, false, false }, levels.levelList.Select(l => l.GetComponent<Button>().interactable));
        Assert.Equal(new[] { 3, 0, 1, 0, 0, 0, 0, 0, 0, 0 }, levels.levelwiseStars.Select(s => s.totalStar.Count(star => star.activeSelf)));

        // Mode 3 has nothing saved, so only its first level opens and no stars show.
        menu.PressedMissionMode(3);
        Assert.Equal(1, levels.levelList.Count(l => l.GetComponent<Button>().interactable));
        Assert.Equal(0, levels.levelwiseStars.Sum(s => s.totalStar.Count(star => star.activeSelf)));
    }

    [Fact]
    public void LevelShowsItsObjectivesAndPlayLoadsIt()
    {
        Load("MainMenu");
        var menu = Find<UIController>();
        var levels = Find<LevelSelection>();
        menu.PressedMissionMode(3);

        // Level 4 lists four objectives and level 1 lists three.
        levels.LevelsClick(4);
        Assert.Equal(4, levels.totalObjectivesList.Count(o => o.activeSelf));
        Assert.True(levels.playBtn.activeSelf);

        // Back moves the level panel to x = 440 at once. The objectives stay active until the
        // 1.5-second slide ends, and the mission buttons come back to x = 0.
        levels.BackBtnClicked();
        Assert.Equal(440, levels.LevelUIPanel.transform.localPosition.x);
        Assert.False(levels.playBtn.activeSelf);
        Assert.Equal(4, levels.totalObjectivesList.Count(o => o.activeSelf));
        Wait(1.5f);
        Assert.Equal(0, levels.totalObjectivesList.Count(o => o.activeSelf));
        Assert.All(menu.missionModeAnim, tween => Assert.Equal(0, tween.transform.localPosition.x));

        levels.LevelsClick(1);
        Assert.Equal(3, levels.totalObjectivesList.Count(o => o.activeSelf));
        // Play adds a Loading component under the menu. The Frame performs the load, and Level1
        // being active shows that the clicked level was chosen.
        levels.PlayBtnClicked();
        Assert.NotNull(menu.GetComponentInChildren<Loading>());
        Frame();
        Assert.Equal("GamePlay", Scene);
        Assert.True(Named("Level1").activeSelf);
    }

    [Fact]
    public void OptionsSaveMusicSoundAndSteering()
    {
        Load("MainMenu");
        // Activating a panel runs its Awake and OnEnable at once, but StandIn.Frame runs Start
        // only at the next frame, so a Frame comes before its controller is used.
        Named("OptionsPanel").SetActive(true);
        Frame();
        var options = Find<OptionsUIController>();

        // A saved value of 1 means off: the music stops and the off sprite shows. Pressing again
        // writes 0 and the music plays.
        options.MusicClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.False(Music.isPlaying);
        Assert.Same(options.btnOff_Img, options.music_Img.sprite);
        options.MusicClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(Music.isPlaying);

        // lastShot is cleared first, so Null shows that switching sound off plays no click.
        // Switching it back on plays buttonSound.
        Effects.lastShot = null;
        options.SoundClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Null(Effects.lastShot);
        Assert.Same(options.btnOff_Img, options.sound_Img.sprite);
        options.SoundClicked();
        Assert.Equal("buttonSound", Effects.lastShot.name);

        options.CheckBoxClicked("buttons");
        Assert.Equal("buttons", Constants.GetVehicleControl());
        Assert.Same(options.checkboxOn, options.button_Img.sprite);
        Assert.Same(options.checkboxOff, options.tilt_Img.sprite);
        options.CheckBoxClicked("tilt");
        Assert.Equal("tilt", Constants.GetVehicleControl());
        Assert.Same(options.checkboxOn, options.tilt_Img.sprite);
    }

    [Fact]
    public void QuitYesEndsTheProgramAndSavesTheTime()
    {
        Load("MainMenu");
        Named("QuitPanel").SetActive(true);
        Frame();
        var quit = Find<QuitUIController>();

        quit.NoPressed();
        Assert.False(StandIn.quitRequested);
        quit.YesPressed();
        Assert.True(StandIn.quitRequested);
        // NowDate is stored as DateTime.ToBinary in decimal text. The check only requires it to be
        // within a minute of now.
        DateTime saved = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("NowDate")));
        Assert.True((DateTime.Now - saved).Duration() < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void GarageArrowsWrapAndShowEachCarsLocksAndPrice()
    {
        PlayerPrefs.SetInt("Vehicle_0", 1);
        PlayerPrefs.SetInt("Vehicle_3", 1);
        Load("MainMenu");
        var garage = Find<VehicleSelection>();

        // Left from car 0 wraps to car 4 of five. Car 4 is not owned, so it shows its lock, the
        // buy button and price 10000, disables Continue, and still saves SelectedVehicle.
        garage.ArrowBtnClicked("Left");
        Assert.Equal(new[] { false, false, false, false, true }, garage.vehicleList.Select(car => car.activeSelf));
        Assert.True(garage.StatsList[4].activeSelf);
        Assert.Equal("10000", garage.vehicleBuy_txt.text);
        Assert.True(garage.vehicle_CenterLock.activeSelf);
        Assert.True(garage.buyBtn.activeSelf);
        Assert.False(garage.continueBtn.GetComponent<Button>().interactable);
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedVehicle"));

        // Right from car 4 wraps back to car 0, which Vehicle_0 marks as owned.
        garage.ArrowBtnClicked("Right");
        Assert.True(garage.vehicleList[0].activeSelf);
        Assert.False(garage.vehicle_CenterLock.activeSelf);
        Assert.False(garage.buyBtn.activeSelf);
        Assert.True(garage.continueBtn.GetComponent<Button>().interactable);

        garage.DirectVehicleShow(3);
        Assert.Equal("8000", garage.vehicleBuy_txt.text);
        Assert.False(garage.vehicle_CenterLock.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedVehicle"));
        // The lower locks are hidden only for cars 0 and 3, the ones seeded as owned. Car 3 shows
        // its price, 8000, even though it is owned.
        Assert.Equal(new[] { false, true, true, false, true }, garage.vehicle_LowerLockList.Select(l => l.activeSelf));
    }

    [Fact]
    public void TurntableTurnsSlowlyAndWithADrag()
    {
        Load("MainMenu");
        Transform turntable = Find<CharacterRotation>().transform;

        float start = turntable.rotation.eulerAngles.y;
        // One second of Wait lowers y by 0.2 degrees. A 30-pixel drag then lowers it by 30 * 2 *
        // 0.8 / 30 = 1.6 more, checked to three decimal places.
        Wait(1);
        Assert.Equal(start - 0.2f, turntable.rotation.eulerAngles.y, 3);
        StandIn.Touch(30);
        Frame();
        Assert.Equal(start - 0.2f - 30 * 2 * 0.8f / 30, turntable.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void BoughtColourPaintsTheCarAndIsSaved()
    {
        PlayerPrefs.SetInt("Color_2", 1);
        Load("MainMenu");
        var garage = Find<VehicleSelection>();
        // Only colour 2 is owned: its buy button is hidden and only its colour button can be
        // pressed.
        Assert.Equal(new[] { true, true, false, true, true }, garage.ColorBtnList.Select(l => l.activeSelf));
        Assert.Equal(new[] { false, false, true, false, false }, garage.ColorList.Select(c => c.GetComponent<Button>().interactable));

        garage.DirectVehicleShow(3);
        garage.ColorClicked(2);
        // The colour reaches the body renderer and every part listed by Material_changer, and is
        // saved.
        Assert.Same(garage.vehicleMaterialList[2], garage.vehicleBodyList[3].GetComponent<MeshRenderer>().material);
        Assert.All(garage.vehicleList[3].GetComponent<Material_changer>().MateriaList, part => Assert.Same(garage.vehicleMaterialList[2], part.material));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedVehicleColor"));

        // After a reload the saved colour is already on car 0's body.
        Load("MainMenu");
        garage = Find<VehicleSelection>();
        Assert.Same(garage.vehicleMaterialList[2], garage.vehicleBodyList[0].GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void BuyingACarOrColourAsksForConfirmationOrSendsToTheStore()
    {
        PlayerPrefs.SetInt("TotalCash", 7000);
        Load("MainMenu");
        var garage = Find<VehicleSelection>();
        var popUp = garage.purchasingPopUp.GetComponent<PurchasingPopUp>();

        garage.DirectVehicleShow(1);
        garage.vehicleBuyBtnClicked();
        Assert.Equal("Confirmation", popUp.title.text);
        Assert.True(popUp.yesBtn.activeSelf && popUp.noBtn.activeSelf);
        Assert.False(popUp.backBtn.activeSelf || popUp.storeBtn.activeSelf);
        // Buying car 1 takes cash from 7000 to 1000, so its price is 6000. It also saves
        // Vehicle_1, removes both locks and closes the popup.
        popUp.YesBtnClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle_1"));
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.False(garage.vehicle_CenterLock.activeSelf);
        Assert.False(garage.vehicle_LowerLockList[1].activeSelf);
        Assert.False(popUp.gameObject.activeSelf);

        garage.ColorBuyBtnClicked(0);
        Assert.Equal("Confirmation", popUp.title.text);
        // No closes the popup without saving Color_0 or spending any cash.
        popUp.NoBtnClicked();
        Assert.False(popUp.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Color_0"));
        Assert.Equal(1000, Constants.GetTotalCash());

        // With 1000 left, colour 1 gets the Warning form, which offers Back and Store instead of
        // Yes and No.
        garage.ColorBuyBtnClicked(1);
        Assert.Equal("Warning", popUp.title.text);
        Assert.True(popUp.backBtn.activeSelf && popUp.storeBtn.activeSelf);
        Assert.False(popUp.yesBtn.activeSelf || popUp.noBtn.activeSelf);
        popUp.StoreBtnClicked();
        Assert.True(popUp.storePop.activeSelf);
        popUp.BackBtnClicked();
        Assert.False(popUp.gameObject.activeSelf);
    }

    [Fact]
    public void ContinueSpendsEnergyOrShowsTheOutOfEnergyMessage()
    {
        PlayerPrefs.SetFloat("Energy", 2);
        Load("MainMenu");
        var garage = Find<VehicleSelection>();
        garage.loadingPanel.SetActive(false);

        // With energy 2, Continue spends one, shows the loading panel and hides the garage UI.
        garage.ContinueBtnClicked();
        Assert.Equal(1, PlayerPrefs.GetFloat("Energy"));
        Assert.True(garage.loadingPanel.activeSelf);
        Assert.False(garage.vehicleSelection_UI.activeSelf);

        PlayerPrefs.SetFloat("Energy", 0);
        garage.vehicleSelection_UI.SetActive(true);
        // At 0 energy the message replaces the car panel and the garage stays open. BackBtnPopUp
        // swaps them back.
        garage.ContinueBtnClicked();
        Assert.True(garage.MsgPopUp.activeSelf);
        Assert.False(garage.carsPanel.activeSelf);
        Assert.True(garage.vehicleSelection_UI.activeSelf);
        garage.BackBtnPopUp();
        Assert.False(garage.MsgPopUp.activeSelf);
        Assert.True(garage.carsPanel.activeSelf);

        // UnlimitedEnergy lets Continue through at 0 energy without changing the saved Energy.
        PlayerPrefs.SetInt("UnlimitedEnergy", 1);
        garage.ContinueBtnClicked();
        Assert.False(garage.vehicleSelection_UI.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetFloat("Energy"));
    }

    [Fact]
    public void StoreSlidesInAndItsPurchasesAreNotPaid()
    {
        PlayerPrefs.SetInt("TotalCash", 50);
        Load("MainMenu");
        var menu = Find<UIController>();

        // The store is created by the click and starts its slide after the Frame: x is 800 to the
        // nearest unit, then 0 after 1.5 seconds.
        menu.StoreBtnClicked();
        Frame();
        var store = Find<Store>();
        Assert.Equal(800, store.transform.localPosition.x, 0);
        Wait(1.5f);
        Assert.Equal(0, store.transform.localPosition.x);

        store.CurrencyPack("gold_pack_1");
        menu.RemoveAds("remove_ads");
        // Both purchases log "not paid" and leave the 50 cash unchanged.
        Assert.Equal(1, Printed("billing: purchase of gold_pack_1 not paid"));
        Assert.Equal(1, Printed("billing: purchase of remove_ads not paid"));
        Assert.Equal(50, Constants.GetTotalCash());

        store.BackBtnClicked();
        // Unity's == reports a destroyed object as null, so the menu's store is destroyed on Back.
        // The GamePlay store is only deactivated.
        Assert.True(store == null);

        Load("GamePlay");
        GameObject levelStore = Find<UIManager>().storeUI;
        levelStore.SetActive(true);
        levelStore.GetComponent<Store>().BackBtnClicked();
        Assert.False(levelStore.activeSelf);
        Assert.False(levelStore == null);
    }

    [Fact]
    public void MenuPopupsOpenOneAtATime()
    {
        Load("MainMenu");
        var menu = Find<UIController>();

        // Two Free Cash clicks leave a single popup, and the store does not open while that popup
        // is up.
        menu.FreeCashBtnClicked();
        menu.FreeCashBtnClicked();
        menu.StoreBtnClicked();
        Assert.Single(StandIn.Objects, o => o.GetComponent<PopUp>() != null);
        Assert.Null(Find<Store>());

        // Once the popup's BackBtn removes it, the store button works again.
        Find<PopUp>().BackBtn();
        Assert.Null(Find<PopUp>());
        menu.StoreBtnClicked();
        Assert.NotNull(Find<Store>());

        menu.MoreGameBtnClicked();
        Assert.True(menu.moreGames.activeSelf);
    }
}
