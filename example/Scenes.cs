// The host's part (no engine here): builds the objects that the menu scene and the race scene
// would hold, wired as the scenes would wire them, and registers blank placeholder prefabs for the
// art that the code loads from Resources.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// Build treats any scene name other than this one as a race scene, for example "Chapter2".
    /// </summary>
    public const string Menu = "Menu";

    /// <summary>Starts the engine afresh with the prefabs registered and the given scene built.</summary>
    public static void Start(string scene)
    {
        // The order matters: reset the engine, register the prefabs, make Build the scene loader,
        // then build the first scene into the fresh engine.
        Engine.Reset();
        Prefabs();
        Engine.sceneLoader = Build;
        Build(scene);
    }

    /// <summary>Loads a level's race scene as the level window would.</summary>
    public static void LoadLevel(int level)
    {
        // The level is stored before the move, so race code such as GetLaps and GetCarNums reads
        // the new level.
        GlobalData.SelectedLevel = level;
        SceneManager.MoveToGameScene(Singleton<GameData>.Instance.GetLevelScene(level));
    }

    public static void Build(string scene)
    {
        GameObject root = new GameObject("UI Root");
        // The root stays inactive while its children are added and wired, and turns active only at
        // the end. Components under it therefore find their fields already set.
        root.active = false;
        UIManager ui = Windows(root);
        // Every name other than Menu builds the race scene, whichever chapter it names.
        if (scene == Menu) MenuScene(root, ui);
        else RaceScene(root, ui);
        root.active = true;
    }

    static UIManager Windows(GameObject root)
    {
        // UIManager, AudioManager and the six windows below are built in both scenes. The scene
        // builders then add their own parts to the returned UIManager.
        UIManager ui = Add<UIManager>(root, "UIManager");
        // The speaker sprite starts blank and disabled. State prints it only once it is enabled.
        ui.dialogPeople = Sprite(ui.gameObject, "Speaker", "", false);
        AudioManager audio = Add<AudioManager>(root, "AudioManager");
        // The AudioSource is added while the root is still inactive, so AudioManager.Awake can
        // find it with GetComponent.
        audio.gameObject.AddComponent<AudioSource>();
        // The clips are empty named objects, so they carry no sound data.
        audio.levelUp = new AudioClip { name = "levelUp" };
        audio.coin = new AudioClip { name = "coin" };
        audio.music = new AudioClip { name = "music" };

        CarUpdate cu = Win<CarUpdate>(ui, WindowName.CarUpdate);
        GameObject g = cu.gameObject;
        cu.title = Label(g, "Title");
        // needNum, itemIcon and Items run in parallel: index 0 is coins, 1 is the common part
        // (icon "screw") and 2 is the car's own part.
        cu.needNum = new[] { Label(g, "Coins"), Label(g, "Parts"), Label(g, "CarParts") };
        cu.itemIcon = new[] { Sprite(g, "CoinIcon", "coin"), Sprite(g, "PartIcon", "screw"), Sprite(g, "CarPartIcon") };
        cu.Items = new[] { Button(g, "CoinSlot", "CoinOnclick").transform, Button(g, "PartSlot", "Drop7Onclick").transform, Button(g, "CarPartSlot", "SpecDropOnclick").transform };
        // The slots sit 120 apart, at x = 0, 120 and 240.
        for (int i = 0; i < 3; i++) cu.Items[i].localPosition = new Vector3(i * 120, 0, 0);
        cu.select = new GameObject("Select").transform;
        cu.select.parent = g.transform;
        cu.selectedSprite = Sprite(g, "Selected");
        cu.findPlaceLable = Label(g, "FindPlace");
        cu.currentScore = Label(g, "Current");
        cu.addScore = Label(g, "Gain");
        cu.maxValue = Label(g, "Max", "MAX");
        cu.bt = Button(g, "LevelUp", "LevelUp");
        // The level-up text is a child of the LevelUp button, not of the window.
        cu.levelUpText = Label(cu.bt.gameObject, "LevelUpText", "LEVEL UP");
        // These buttons are not kept in fields. They only send their function names to the window.
        Button(g, "Find", "Find");
        Button(g, "TurnTable", "TurnTable");
        Button(g, "Close", "Close");

        TurnTableWin tt = Win<TurnTableWin>(ui, WindowName.TurnTableWin);
        g = tt.gameObject;
        tt.turnTableItem = new TurnTableItem[14];
        // The 14 slots sit 50 apart, from x = 0 to x = 650, and each has an Amount label and a
        // Sprite child.
        for (int i = 0; i < 14; i++)
        {
            tt.turnTableItem[i] = Add<TurnTableItem>(g, "Slot" + i);
            tt.turnTableItem[i].transform.localPosition = new Vector3(i * 50, 0, 0);
            Label(tt.turnTableItem[i].gameObject, "Amount");
            Sprite(tt.turnTableItem[i].gameObject, "Sprite");
        }
        tt.lights = Add<ShowLights>(g, "Lights");
        Sprite(tt.lights.gameObject, "Red");
        Sprite(tt.lights.gameObject, "Yellow");
        tt.select = new GameObject("Highlight").transform;
        tt.select.parent = g.transform;
        tt.buyBt = Button(g, "Buy", "Buy");
        // The buy helper sits on the Buy button's own object, with the Free label, Gem icon and
        // Price label as its children.
        tt.turntableBuyBt = tt.buyBt.gameObject.AddComponent<TurntableBuyBt>();
        tt.turntableBuyBt.free = Label(tt.buyBt.gameObject, "Free", "FREE");
        tt.turntableBuyBt.gem = Sprite(tt.buyBt.gameObject, "Gem", "gem");
        tt.turntableBuyBt.gemNum = Label(tt.buyBt.gameObject, "Price");
        Button(g, "Close", "Close");

        ExitWin exit = Win<ExitWin>(ui, WindowName.ExitWin);
        exit.upObj = Add<UIPanel>(exit.gameObject, "Up").transform;
        exit.lowerObj = Add<UIPanel>(exit.gameObject, "Lower").transform;
        Label(exit.gameObject, "Question", "Quit the game?");
        Button(exit.gameObject, "Yes", "YesBtOnClick");
        Button(exit.gameObject, "No", "NoBtOnClick");

        TrainingWin training = Win<TrainingWin>(ui, WindowName.TrainingWin);
        Label(training.gameObject, "Heading", "TRAINING");
        Button(training.gameObject, "Back", "Back");

        PopupWin popup = Win<PopupWin>(ui, WindowName.PopupWin);
        // The popup's text goes into the Reason label.
        popup.content = Label(popup.gameObject, "Reason");
        Button(popup.gameObject, "Close", "Close");

        GetObjectWin got = Win<GetObjectWin>(ui, WindowName.GetObjectWin);
        // With one icon and one label, GetObjectWin.Show can display at most one prize.
        got.icons = new[] { Sprite(got.gameObject, "Prize") };
        got.nums = new[] { Label(got.gameObject, "Amount") };
        Button(got.gameObject, "Close", "Close");
        return ui;
    }

    static void MenuScene(GameObject root, UIManager ui)
    {
        // The menu's current window is MainWin, and State prints it as such.
        ui.current = WindowName.MainWin;
        Add<UI3dScene>(root, "UI3dScene");
        // These objects are built outside the UI root, so State lists them among the scene
        // objects. CarStage's line includes its turn angle.
        new GameObject("CarStage").AddComponent<DragCar>();
        GameObject loading = new GameObject("Loading");
        loading.AddComponent<UIPanel>();
        loading.AddComponent<ShowLoading>();
        GameObject enter = new GameObject("Enter");
        enter.AddComponent<UIButton>();
        enter.AddComponent<EnableInAWhile>();
        new GameObject("EventTester").AddComponent<EventTester>();
        new GameObject("DestroyOnQuit").AddComponent<DestoryOnDisable>();
        // A menu built again later finds the kept AndroidCallUnity object and returns here. That
        // keeps a second copy from being built, although the objects above it are built each time.
        if (GameObject.Find("AndroidCallUnity") != null) return;
        // The ads controller is kept across scene loads, so the menu builds it once.
        Object.DontDestroyOnLoad(new GameObject("AndroidCallUnity"));
        new GameObject("YAdsController").AddComponent<YAdsController>();
    }

    static void RaceScene(GameObject root, UIManager ui)
    {
        // GameUI is the one race-only window. It joins the six shared windows in ui.windows.
        GameUIWin gw = Win<GameUIWin>(ui, WindowName.GameUI);
        GameObject g = gw.gameObject;
        gw.RightBrake = new GameObject("Brake");
        gw.rightSteerZone = new GameObject("RightSteer");
        gw.leftSteerZone = new GameObject("LeftSteer");
        // The three touch zones are empty objects placed under the window.
        foreach (GameObject zone in new[] { gw.RightBrake, gw.rightSteerZone, gw.leftSteerZone }) zone.transform.parent = g.transform;
        // The Skill and Prop buttons are built with no function name. The window keeps their
        // objects rather than the buttons.
        gw.skill = Button(g, "Skill", null).gameObject;
        gw.skillIcon = Sprite(gw.skill, "SkillIcon");
        gw.prop = Button(g, "Prop", null).gameObject;
        gw.propIcon = Sprite(gw.prop, "PropIcon", "", false);
        gw.propNumLable = Label(gw.prop, "PropNum", "", false);
        // The arrow panel and its arrow both start disabled.
        gw.panel = Add<UIPanel>(g, "ArrowPanel");
        gw.panel.enabled = false;
        gw.arrow = Sprite(gw.panel.gameObject, "Arrow", "arrow", false);
        gw.time = Label(g, "Time");
        gw.currentLaps = Label(g, "Lap");
        gw.lapGap = Label(g, "LapGap", "/");
        gw.totalLaps = Label(g, "Laps");
        gw.rank = Sprite(g, "Rank");
        gw.rk = gw.rank.gameObject.AddComponent<Rank>();
        gw.rankTailer = Label(g, "RankTail");
        gw.players = Label(g, "Players");
        gw.coinsGet = Label(g, "CoinsGot", "", false);
        gw.coins = Sprite(g, "CoinIcon", "coin", false);
        gw.trafficLight = Add<TrafficLight>(g, "TrafficLight");
        gw.trafficLight.lightBase = Add<UITexture>(gw.trafficLight.gameObject, "LightBase");
        gw.trafficLight.lightBase.enabled = false;
        gw.trafficLight.lights = new UISprite[6];
        // Six lights, all disabled: 0 to 2 are green and 3 to 5 are red.
        for (int i = 0; i < 6; i++) gw.trafficLight.lights[i] = Sprite(gw.trafficLight.gameObject, "Light" + i, i < 3 ? "green" : "red", false);
        gw.startProps = Add<StartProps>(g, "StartProps");
        PropType[] props = { PropType.SpeedUpItem, PropType.Shield, PropType.SimpleMissile };
        gw.startProps.props = new StartProp[3];
        for (int i = 0; i < 3; i++)
        {
            UIButton bt = Button(gw.startProps.gameObject, props[i].ToString(), "Onclick");
            // Each start-prop button is retargeted from the StartProps object to its own object.
            // Its "Onclick" then goes to the StartProp on the same object, which holds that slot's
            // PropType.
            bt.target = bt.gameObject;
            bt.gameObject.AddComponent<UISprite>();
            StartProp p = gw.startProps.props[i] = bt.gameObject.AddComponent<StartProp>();
            p.props = props[i];
            p.bgLight = Sprite(bt.gameObject, "Glow", "glow");
        }
        Button(gw.startProps.gameObject, "Continue", "Continue");
        gw.gameInfo = Add<GameMessageShow>(g, "GameInfo");
        gw.gameInfo.gameInfoLabel = Label(gw.gameInfo.gameObject, "Message", "", false);
        gw.gameInfo.gameTimeLabel = Label(gw.gameInfo.gameObject, "KnockOutTime", "", false);
        gw.showPropAttack = Add<UIShowPropAttack>(g, "PropAttack");
        Label(g, "RankText").gameObject.AddComponent<ShowRank>();
        Button(g, "Pause", "Pause");

        // The managers come last, after the race window is wired. With SelectedLevel 13,
        // GetCarNums gives min(6, 3 + 2) = 5 cars.
        Add<CarsManager>(root, "CarsManager");
        Add<GameManager>(root, "GameManager");
    }

    static void Prefabs()
    {
        // The loop stops before Count, so every real CarName gets a prefab under the "Cars/" key
        // that CarsManager.LoadCar reads.
        for (CarName c = 0; c < CarName.Count; c++)
        {
            GameObject car = new GameObject(c.ToString());
            car.AddComponent<Renderer>();
            // ChangeCarColor steps through these colours starting from index 0: first red, then
            // the blue (0.2, 0.4, 1), then back to white.
            car.AddComponent<CarSetUp>().colors = new[] { Color.white, Color.red, new Color(0.2f, 0.4f, 1f, 1f) };
            Resources.Add("Cars/" + c, car);
        }
        // The keys match GameData.GetCharUIResourceName, which gives "Characters/" plus the name.
        for (CharacterName c = 0; c < CharacterName.Count; c++) Resources.Add("Characters/" + c, new GameObject(c.ToString()));
        Resources.Add("Characters/SaleShow", new GameObject("SaleShow"));
        Resources.Add("UI/Ink", new GameObject("Ink"));

        GameObject steerType = new GameObject("SteerType");
        steerType.AddComponent<TutorialSetSteer>();
        // Both buttons target the SteerType object, so SetTouch and SetAcceleration reach its
        // TutorialSetSteer.
        Button(steerType, "Touch", "SetTouch");
        Button(steerType, "Tilt", "SetAcceleration");
        Resources.Add("UI/SteerType", steerType);
        foreach (string name in new[] { "SteerTouch", "SteerAcc" })
        {
            GameObject steer = new GameObject(name);
            steer.AddComponent<TutorialTouchSteer>();
            // The two steering prefabs differ only in their hint text.
            Label(steer, "Hint", name == "SteerTouch" ? "Touch the left or right side to steer" : "Tilt the phone to steer");
            Button(steer, "GotIt", "Back");
            Resources.Add("UI/" + name, steer);
        }

        GameObject dialog = new GameObject("DialogWin");
        DialogWin dw = dialog.AddComponent<DialogWin>();
        dw.dialog = Add<TweenScale>(dialog, "Box");
        // When the box's tween ends, it calls FinishShowDialog on the dialog's root object.
        dw.dialog.eventReceiver = dialog;
        dw.dialog.callWhenFinished = "FinishShowDialog";
        dw.dialogContent = Label(dw.dialog.gameObject, "Line", "", false);
        dw.dialogContent.gameObject.AddComponent<Animation>();
        dw.bgButton = Button(dialog, "Next", "Continue");
        // The key is "UI/" plus the WindowName, that is "UI/DialogWin".
        Resources.Add("UI/" + WindowName.DialogWin, dialog);
    }

    /// <summary>
    /// Creates a child object named name under parent and returns the one component of type T added
    /// to it.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>A window starts hidden under the UIManager, which holds it by its name.</summary>
    static T Win<T>(UIManager ui, WindowName name) where T : WindowBase, new()
    {
        GameObject go = new GameObject(name.ToString());
        // The window starts inactive, so GameObject.Find and State skip it until it is shown.
        go.active = false;
        go.transform.parent = ui.transform;
        T win = go.AddComponent<T>();
        // The slot is the enum's numeric value, so a second window with the same name would
        // replace the first one in the array.
        ui.windows[(int)name] = win;
        return win;
    }

    /// <summary>
    /// By default the label is empty and enabled.
    /// </summary>
    static UILabel Label(GameObject parent, string name, string text = "", bool enabled = true)
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        label.enabled = enabled;
        return label;
    }

    /// <summary>
    /// By default the sprite has no name and is enabled.
    /// </summary>
    static UISprite Sprite(GameObject parent, string name, string sprite = "", bool enabled = true)
    {
        UISprite s = Add<UISprite>(parent, name);
        s.spriteName = sprite;
        s.enabled = enabled;
        return s;
    }

    /// <summary>A button that sends functionName to the object it is built on (the window).</summary>
    static UIButton Button(GameObject window, string name, string functionName)
    {
        UIButton bt = Add<UIButton>(window, name);
        // Callers may change the target afterwards, as the start-prop buttons do.
        bt.target = window;
        bt.functionName = functionName;
        return bt;
    }
}
