// The scenes the engine would load from its scene files, built here from the game's real classes
// and wired as those files wire them. Assets are blank placeholders named after their role.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Each scene name is paired with the method that builds its objects.
        StandIn.AddScene("Splash", Splash);
        StandIn.AddScene("MainMenu", MainMenu);
        StandIn.AddScene("GamePlay", GamePlay);
    }

    public static void Splash()
    {
        // Common runs first in every scene, so each scene has its own SoundController and
        // IntegrationManager.
        Common();
        Fill(Add<SplashUI>("SplashUI"));
    }

    public static void MainMenu()
    {
        Common();
        var menu = Add<UIController>("UIController");
        // The store and free-cash popups are built complete and then handed to StandIn.Prefab
        // instead of staying in the scene as they are.
        menu.storeUI = StandIn.Prefab(Store("StoreUI").gameObject);
        menu.freeCash = StandIn.Prefab(Fill(Add<PopUp>("FreeCash")).gameObject);
        // With a count of 3, each array field gets three entries, so missionModeAnim holds three
        // tweens; the loop parks button i at its on-screen end, for example button 2 at (0, -200)
        // after sliding in from (-600, -200).
        Fill(menu, 3).moreGames.SetActive(false);
        for (int i = 0; i < 3; i++)
            Slide(menu.missionModeAnim[i], new Vector3(-600, -100 * i, 0), new Vector3(0, -100 * i, 0), 1);

        var levels = Add<LevelSelection>("LevelPanel");
        // The level buttons are named Level1 to Level10, each with a Button and an Image, and each
        // button gets three children named Star1 to Star3.
        levels.levelList = Nodes("Level", levels.transform, 10, typeof(Button), typeof(Image));
        levels.levelwiseStars = levels.levelList.Select(level => new LevelSelection.Stars { name = level.name, totalStar = Nodes("Star", level.transform, 3) }).ToArray();
        levels.loadingObj = StandIn.Prefab(Add<Loading>("Loading").gameObject);
        // The fields set above are not empty, so Fill leaves them alone and fills only the rest,
        // with four entries per array.
        Fill(levels, 4);
        levels.playBtn.SetActive(false);
        foreach (GameObject objective in levels.totalObjectivesList) objective.SetActive(false);

        // The options and quit panels are built inactive and remain so until something turns them
        // on.
        Fill(Add<OptionsUIController>("OptionsPanel", null, false));
        Fill(Add<QuitUIController>("QuitPanel", null, false));

        var garage = Add<VehicleSelection>("Garage");
        var turntable = Add<CharacterRotation>("Turntable", garage.transform);
        // The turntable's target is its own transform, so it turns the cars parented under it.
        turntable.target = turntable.transform;
        garage.vehicleMaterialList = Assets<Material>("Colour", 5);
        // Five cars, Car0 to Car4, share the five colour materials Colour0 to Colour4.
        garage.vehicleList = Enumerable.Range(0, 5).Select(i => Car("Car" + i, turntable.transform, garage.vehicleMaterialList)).ToArray();
        // The body of each car is the object of its first renderer, the one named Body.
        garage.vehicleBodyList = garage.vehicleList.Select(car => car.GetComponent<Material_changer>().MateriaList[0].gameObject).ToArray();
        garage.continueBtn = Node("ContinueButton", garage.transform);
        garage.continueBtn.AddComponent<Button>();
        garage.loadingPanel = levels.gameObject;
        garage.vehicleSelection_UI = garage.gameObject;
        garage.mainCam = Node("MainCamera");
        var popUp = Add<PurchasingPopUp>("PurchasingPopUp", garage.transform, false);
        // storePop is set before Fill runs, because Fill replaces only empty fields; filled
        // afterwards it would get a plain child object instead of a Store.
        popUp.storePop = Store("GarageStore", garage.transform, false).gameObject;
        garage.purchasingPopUp = Fill(popUp).gameObject;
        // A count of 5 gives ColorList five swatches, and a Button is added to each swatch once
        // the fill has created them.
        Fill(garage, 5).MsgPopUp.SetActive(false);
        foreach (GameObject colour in garage.ColorList) colour.AddComponent<Button>();
    }

    public static void GamePlay()
    {
        Common();
        var level = Add<LevelManager>("LevelManager");
        level.TotalLevelList = Nodes("Level", level.transform, 10);
        foreach (GameObject map in level.TotalLevelList)
        {
            // Every map gets an EnemyController that starts disabled and is then hidden itself.
            Add<EnemyController>("Enemy", map.transform).enabled = false;
            map.SetActive(false);
        }
        level.PlayerPos = Nodes("PlayerPos", level.transform, 10);
        for (int i = 0; i < 10; i++)
        {
            // Start point i sits at (20i, 0, 5i) facing 30i degrees; the third start point, index
            // 2, is at (40, 0, 10) facing 60 degrees.
            level.PlayerPos[i].transform.position = new Vector3(20 * i, 0, 5 * i);
            level.PlayerPos[i].transform.rotation = Quaternion.Euler(new Vector3(0, 30 * i, 0));
        }
        // The three timers are indexed per level from 0: level index 0 gets 120, 90 and 60
        // seconds, and level index 9 gets 210, 180 and 150.
        level.Timer1 = Enumerable.Range(0, 10).Select(i => 120f + 10 * i).ToArray();
        level.Timer2 = Enumerable.Range(0, 10).Select(i => 90f + 10 * i).ToArray();
        level.Timer3 = Enumerable.Range(0, 10).Select(i => 60f + 10 * i).ToArray();
        // The objective texts are numbered from 1 ("Level 1: ...") while the arrays above are
        // indexed from 0.
        level.LevelObj = Enumerable.Range(1, 10).Select(i => "Level " + i + ": finish the tasks").ToArray();
        Fill(level);

        var ui = Add<UIManager>("UIManager");
        ui.gameOver = Add<GameOverUI>("GameOver", ui.transform, false).gameObject;
        var complete = Fill(Add<LevelCompleteUI>("LevelComplete", ui.transform, false));
        // The bonus panel is a second script on the same LevelComplete object, and it is filled
        // with four entries per array.
        var bonus = Fill(complete.gameObject.AddComponent<GameStatePanel>(), 4);
        bonus.isLevelClearState = true;
        bonus.luckyLevels = new[] { 3, 6, 9 };
        bonus.ref_Bonus_btn.interactable = false;
        bonus.ref_congratsPanel.SetActive(false);
        bonus.ref_HandPointing.SetActive(false);
        ui.levelComplete = complete.gameObject;
        ui.pause = Add<BaseUI>("Pause", ui.transform, false).gameObject;
        ui.VehicleControlsPanel = Add<VehicleSettings>("Steering", ui.transform).gameObject;
        // The task description waits at its from point (0, 400) with factor 0 until its tween is
        // started.
        ui.taskDesPanel = Slide(Add<TweenPosition>("TaskDescription", ui.transform), new Vector3(0, 400, 0), new Vector3(0, 200, 0), 0);
        ui.storeUI = Store("Store", ui.transform, false).gameObject;
        ui.mainCam = Node("MainCamera");
        Fill(ui);
        // These three panels are only created by Fill, so they can be hidden only after Fill(ui)
        // has run.
        foreach (GameObject panel in new[] { ui.taskTimerPanel, ui.Rate_us, ui.crashPopUp })
            panel.SetActive(false);

        var car = Fill(Add<CarColorChange>("TrafficCar"), 4);
        car.DisableTime = 5;
        foreach (TweenRotation wheel in car.tweenRotaionList) wheel.to = new Vector3(360, 0, 0);
    }

    static void Common()
    {
        // A count of 10 gives levelObjectiveSounds ten clips, named levelObjectiveSounds0 to
        // levelObjectiveSounds9, one for each of the ten levels built in GamePlay.
        Fill(Add<SoundController>("SoundController"), 10).musicSource.loop = true;
        Add<IntegrationManager>("IntegrationManager");
    }

    static Store Store(string name, Transform parent = null, bool active = true)
    {
        var store = Add<Store>(name, parent, active);
        // The tween is added before Fill, so Fill keeps it, and it is then parked 800 units to the
        // right at factor 0.
        store.tweenPos = store.gameObject.AddComponent<TweenPosition>();
        Fill(store, 4);
        Slide(store.tweenPos, new Vector3(800, 0, 0), new Vector3(0, 0, 0), 0);
        return store;
    }

    static GameObject Car(string name, Transform parent, Material[] colours)
    {
        var car = Add<Material_changer>(name, parent);
        // Each car gets three renderer parts, named Body, Doors and Bonnet, in that order.
        car.MateriaList = new[] { "Body", "Doors", "Bonnet" }.Select(part => Add<MeshRenderer>(part, car.transform)).ToArray();
        car.matList = colours;
        return car.gameObject;
    }

    /// <summary>A tween that waits for its call, standing at `from` (factor 0) or `to` (factor 1).</summary>
    static TweenPosition Slide(TweenPosition tween, Vector3 from, Vector3 to, float factor)
    {
        tween.from = from;
        tween.to = to;
        tween.tweenFactor = factor;
        // The position is set to match the factor, because the tween is disabled below and would
        // never move the object itself.
        tween.transform.localPosition = factor > 0 ? to : from;
        // Disabling the tween keeps it still until the game enables it.
        tween.enabled = false;
        return tween;
    }

    static GameObject Node(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // Because worldPositionStays is false, the new child keeps its zero local position.
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    static GameObject[] Nodes(string name, Transform parent, int count, params Type[] components)
    {
        return Enumerable.Range(1, count).Select(i =>
        {
            // Child names are numbered from 1, such as Level1 to Level10, unlike the assets and
            // array fields numbered from 0.
            GameObject go = Node(name + i, parent);
            foreach (Type type in components) go.AddComponent(type);
            return go;
        }).ToArray();
    }

    static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        // Asset names are numbered from 0, such as Colour0 to Colour4.
        return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
    }

    /// <summary>
    /// Fills each public field still empty, as a scene file holds them: an object, or a component
    /// on a child object, or a placeholder asset, named after the field; an array gets count of them.
    /// </summary>
    static T Fill<T>(T script, int count = 1) where T : Component
    {
        // The fields taken are public instance fields, inherited ones included.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            // A field that already holds a value is kept, and a field whose type, or element type,
            // is not an engine Object (a number, a string, a class) is left alone.
            if (field.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type)) continue;
            // A GameObject field gets a child object, a component field gets a child carrying that
            // component, and any other asset type, such as a clip or a sprite, gets a
            // free-standing asset named after the field.
            Func<string, object> make = name =>
                type == typeof(GameObject) ? Node(name, script.transform)
                : typeof(Component).IsAssignableFrom(type) ? Node(name, script.transform).AddComponent(type)
                : (object)NamedAsset(type, name);
            if (!field.FieldType.IsArray)
            {
                field.SetValue(script, make(field.Name));
                continue;
            }
            // Array entries are named after the field with an index from 0, and count sets the
            // length for every array field of this script alike.
            Array array = Array.CreateInstance(type, count);
            for (int i = 0; i < count; i++) array.SetValue(make(field.Name + i), i);
            field.SetValue(script, array);
        }
        return script;
    }

    static UnityEngine.Object NamedAsset(Type type, string name)
    {
        // The asset type must have a public parameterless constructor, or CreateInstance throws.
        var asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}
