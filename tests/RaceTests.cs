/*
 * Exercises race scenes end to end as xUnit facts: each test loads a level, drives taps, back
 * presses and elapsed time, then checks windows, labels, sprites and saved player data. Dialog
 * tests follow the first-level tutorial, the post-race upgrade hand-over and the boss lines. Start
 * tests cover the free prop and the traffic-light countdown. Display tests cover timer, lap and
 * rank labels, pause rules, prop icons and mode-specific UI. Tests share global singletons and
 * static data, and several write laps or distances straight onto the cars manager to force an
 * outcome.
 */
using UnityEngine;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// Scene path of the dialog text label, read after each step to see which line is showing.
    /// </summary>
    const string Line = "DialogWin(Clone)/Box/Line";

    [Fact]
    public void TheFirstLevelTutorialRunsThroughToTheRace()
    {
        G.Race(0);
        Engine.Run(1);
        Assert.Equal("Welcome to the races! I'm Suger, and I'll show you the ropes.", G.Text(Line));
        Assert.Equal("Suger", UIManager.Instance.dialogPeople.spriteName);
        // A back press during the opening dialog must not pause, so time scale stays at 1.
        G.Back();
        Assert.Equal(1f, Time.timeScale);
        G.Tap("Next");
        G.Tap("Next");
        // Choosing Tilt records accelerometer control, closes the dialog and lets the race begin.
        G.Tap("Tilt");
        Assert.Equal(ControlType.Acceleration, PlayerData.controlType);
        Assert.False(G.Shown(WindowName.DialogWin));
        Assert.True(GameManager.Instance.startRacing);

        Engine.Run(4);
        Assert.Equal("Steer to stay on the road.", G.Text(Line));
        G.Tap("Next");
        G.Tap("SteerAcc(Clone)/GotIt");
        Engine.Run(1);
        G.Tap("Next");
        Assert.True(G.Win<GameUIWin>(WindowName.GameUI).arrow.enabled);
        // The brake is sent as a press message rather than a tap, and that press moves the
        // tutorial to its last line.
        G.Send("Brake", "OnPress", true);
        Engine.Run(1);
        Assert.Equal("That's all you need. Now win the race!", G.Text(Line));
        Assert.True(GlobalData.IsInTutorial);
        // Closing the last line sets tutorial state to Level1, destroys the dialog window and
        // clears the tutorial flag.
        G.Tap("Next");
        Assert.Equal(PlayerTutorialState.Level1, PlayerTutorialData.State);
        Assert.True(UIManager.Instance.GetWindow(WindowName.DialogWin) == null);
        Assert.False(GlobalData.IsInTutorial);
    }

    /// <summary>
    /// Skips the start screen, waits out the 3.5 s countdown, then forces lap counts: index 0 gets
    /// otherLap and the last index, carsNumber - 1, gets playerLap, which the finish checks treat
    /// as the player. One more second lets the game detect the finish.
    /// </summary>
    static void Finish(int playerLap, int otherLap)
    {
        G.Tap("Continue");
        Engine.Run(3.5f);
        CarsManager cars = CarsManager.Instance;
        cars.laps[0] = otherLap;
        cars.laps[cars.carsNumber - 1] = playerLap;
        Engine.Run(1);
    }

    [Fact]
    public void AfterTheFirstRaceTheStepsHandOverToTheUpgradeAndTheNextLevel()
    {
        // Passing FinishedCurrentTutorial as the setup marks the opening tutorial done before
        // loading, so the post-race steps run.
        G.Race(0, PlayerTutorialData.FinishedCurrentTutorial);
        Finish(2, 0);
        G.Tap("Next");
        Assert.Equal(WindowName.CarData, UIManager.Instance.current);
        Engine.Run(2);
        G.Tap("Next");
        Assert.True(G.Shown(WindowName.CarUpdate));
        Engine.Run(2);
        G.Tap("Next");
        // After the upgrade step the player holds exactly one each of drops 7 and 1.
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerData.GetDropNum(7), PlayerData.GetDropNum(1) });
        Engine.Run(2);
        G.Tap("Next");
        // The highlighted button must sit on the tutorial layer before it is tapped.
        Assert.Equal(LayerMask.NameToLayer(LayerName.TutorialLayer), GameObject.Find("LevelUp").layer);
        G.Tap("LevelUp");
        Engine.Run(1);
        Assert.Equal("Great! On to the next race.", G.Text(Line));
        G.Tap("Next");
        // After the closing line the next chapter scene loads with level 1 selected.
        Assert.Equal("Chapter1", Application.loadedLevelName);
        Assert.Equal(1, GlobalData.SelectedLevel);

        Engine.Run(1);
        Assert.Equal("Shylock", UIManager.Instance.dialogPeople.spriteName);
        Assert.True(UIManager.Instance.dialogPeople.enabled);
        G.Tap("Next");
        Assert.Equal("Suger", UIManager.Instance.dialogPeople.spriteName);
        G.Tap("Next");
        Assert.NotNull(GameObject.Find("SpeedUpItem"));
        Engine.Run(2);
        G.Tap("Next");
        Assert.True(PlayerTutorialData.HasFinishedTutorial());
    }

    [Fact]
    public void TheBossSpeaksBeforeTheRaceAndWinsOrLosesAfter()
    {
        // Calling the finish step twice moves tutorial state past both earlier stages before level
        // 11 loads.
        G.Race(11, () => { PlayerTutorialData.FinishedCurrentTutorial(); PlayerTutorialData.FinishedCurrentTutorial(); });
        Engine.Run(1);
        Assert.Equal("This beach is mine. Try to keep up!", G.Text(Line));
        G.Tap("Next");
        // Player on lap 2 and the other car on lap 1 gives rank 1 and the boss's beaten line.
        Finish(2, 1);
        Assert.Equal(1, GlobalData.rank);
        Assert.Equal("Sand in my engine... you got lucky.", G.Text(Line));
        // With rank forced to 2, GetBossLineType returns Lose, so the type is read from
        // GlobalData.rank at call time.
        GlobalData.rank = 2;
        Assert.Equal(BossLineType.Lose, G.Win<DialogWin>(WindowName.DialogWin).GetBossLineType());
    }
}

public class RaceStartTests
{
    [Fact]
    public void AFreePropOnTheSecondLevelThenTheCountdownStartsTheRace()
    {
        G.Race(1);
        G.Tap("SpeedUpItem");
        // The free prop on this level is used at once: stock stays 0 and the chooser closes.
        Assert.Equal(0, PlayerData.GetStartProp(PropType.SpeedUpItem));
        Assert.Null(GameObject.Find("StartProps"));
        GameUIWin ui = G.Win<GameUIWin>(WindowName.GameUI);
        // Encodes each light's enabled flag as 1 or 0 in array order, so countdown stages read as
        // strings like 000111.
        System.Func<string> lit = () => string.Concat(System.Array.ConvertAll(ui.trafficLight.lights, l => l.enabled ? "1" : "0"));
        Assert.Equal("000111", lit());
        Engine.Run(1);
        Assert.Equal("000010", lit());
        Engine.Run(1);
        Assert.Equal("111000", lit());
        Assert.False(GameManager.Instance.startRacing);
        // The race starts only after the third second, when the light is also destroyed.
        Engine.Run(1);
        Assert.True(GameManager.Instance.startRacing);
        Assert.Null(GameObject.Find("TrafficLight"));
        Engine.Run(0.5f);
        Assert.Equal("speedUp", G.Sprite("PropIcon").spriteName);
    }

    [Fact]
    public void PropsNotOwnedAreGreyedAndTakeNoTap()
    {
        G.Race(3);
        // An unowned prop is tinted to 0.7 red, checked to 3 decimal places, with its background
        // light off.
        Assert.Equal(0.7f, G.Sprite("Shield").color.r, 3);
        Assert.False(GameObject.Find("Shield").GetComponent<StartProp>().bgLight.enabled);
        // Tapping it does nothing, so the chooser stays open.
        G.Tap("Shield");
        Assert.NotNull(GameObject.Find("StartProps"));
        G.Back();
        Assert.Equal(1f, Time.timeScale);
        // After two are granted, a tap spends one and closes the chooser.
        PlayerData.AddStartProp(PropType.Shield, 2);
        G.Tap("Shield");
        Assert.Equal(1, PlayerData.GetStartProp(PropType.Shield));
        Assert.Null(GameObject.Find("StartProps"));
    }
}

public class RaceDisplayTests
{
    /// <summary>
    /// Loads the level, skips the start screen and waits 3.5 s so the countdown has ended, then
    /// returns the in-race UI window.
    /// </summary>
    static GameUIWin Start(int level = 3)
    {
        G.Race(level);
        G.Tap("Continue");
        Engine.Run(3.5f);
        return G.Win<GameUIWin>(WindowName.GameUI);
    }

    [Fact]
    public void TheDisplayFollowsTheRaceAndStopsAtTheFinish()
    {
        Start();
        CarsManager cars = CarsManager.Instance;
        // In this three-car race index 2 is the player; giving it distance puts it first, shown as
        // 1 with suffix ST.
        cars.distances[2] = 10;
        Engine.Run(1.2f);
        Assert.StartsWith("00:01.", G.Text("Time"));
        Assert.Equal(new[] { "1", "2", "3", "ST", "rank: 1" }, new[] { G.Text("Lap"), G.Text("Laps"), G.Text("Players"), G.Text("RankTail"), G.Text("RankText") });
        Assert.Equal("No1", G.Sprite("Rank").spriteName);
        // Car 0 reaches lap 1 with more distance while the player also reaches lap 1, so the
        // player drops to 2nd, suffix ND.
        cars.laps[0] = 1;
        cars.distances[0] = 20;
        cars.laps[2] = 1;
        Engine.Run(0.2f);
        Assert.Equal(new[] { "2", "ND" }, new[] { G.Text("Lap"), G.Text("RankTail") });
        // Both reaching lap 2, the total shown in Laps, ends the race with car 0 still ahead, so
        // the final rank is 2.
        cars.laps[0] = 2;
        cars.laps[2] = 2;
        Engine.Run(0.2f);
        Assert.True(GameManager.Instance.finishRacing);
        Assert.Equal(2, GlobalData.rank);
        // The timer must freeze once the race is finished.
        string time = G.Text("Time");
        Engine.Run(1);
        Assert.Equal(time, G.Text("Time"));
    }

    [Fact]
    public void RankIsByLapThenDistanceThenStartOrder()
    {
        G.Race(6);
        CarsManager cars = CarsManager.Instance;
        Assert.Equal(4, cars.carsNumber);
        Assert.Equal(4, cars.GetPlayerRank());
        // Trace: car 1 leads on lap 1; of the lap-0 cars, car 3 is next on distance 5, then cars 0
        // and 2 by start order, giving ranks 3, 1, 4, 2.
        cars.distances[3] = 5;
        cars.laps[1] = 1;
        Assert.Equal(new[] { 3, 1, 4, 2 }, System.Array.ConvertAll(cars.cars, cars.GetRank));
        // Once the user car is destroyed, GetPlayerRank returns -1.
        Object.DestroyImmediate(cars.GetUserCar());
        Assert.Equal(-1, cars.GetPlayerRank());
    }

    [Fact]
    public void PauseOnlyDuringTheRaceAndOutsideTheTutorial()
    {
        Start();
        // Back is ignored in the tutorial and on level 0, leaving time scale at 1.
        GlobalData.IsInTutorial = true;
        G.Back();
        GlobalData.IsInTutorial = false;
        GlobalData.SelectedLevel = 0;
        G.Back();
        Assert.Equal(1f, Time.timeScale);
        GlobalData.SelectedLevel = 3;
        // On level 3 it pauses: time scale 0, Pause window current, and the interstitial ad call
        // recorded.
        G.Back();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(WindowName.Pause, UIManager.Instance.current);
        Assert.True(G.Called("showInteractionAD(2, 暂停界面插屏2)"));

        Start();
        // Forcing the player's lap to 2 finishes the race within one frame, after which Back no
        // longer pauses.
        CarsManager.Instance.laps[2] = 2;
        Engine.Step(G.Frame);
        G.Back();
        Assert.Equal(1f, Time.timeScale);
        Start();
        // Starting a video ad also stops time.
        YAdsController.VidioAction(0);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void OnlyTheSpeedUpStacksAndTheIconFollowsTheHeldProp()
    {
        Start();
        GameUIWin ui = G.Win<GameUIWin>(WindowName.GameUI);
        Assert.False(ui.propIcon.enabled);
        // Four speed-up uses show the speed-up icon with the count label at X3.
        for (int i = 0; i < 4; i++) CarsManager.Instance.UseStartProp(PropType.SpeedUpItem);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "speedUp", "X3" }, new[] { G.Sprite("PropIcon").spriteName, G.Text("PropNum") });
        // A shield replaces the icon and hides the count label.
        CarsManager.Instance.UseStartProp(PropType.Shield);
        Engine.Run(0.2f);
        Assert.Equal("sheild", G.Sprite("PropIcon").spriteName);
        Assert.False(ui.propNumLable.enabled);
    }

    [Fact]
    public void ModesControlsSkillInkAndMessages()
    {
        // Knockout mode hides both lap labels.
        G.Race(3, () => GlobalData.gameType = GameType.Knockout);
        GameUIWin ui = G.Win<GameUIWin>(WindowName.GameUI);
        Assert.False(ui.totalLaps.enabled || ui.currentLaps.enabled);

        // Coin mode starts the counter at 000; with tilt control the rank display and right
        // steering zone are hidden.
        G.Race(3, () => { GlobalData.gameType = GameType.Coin; PlayerData.SetControlType(ControlType.Acceleration); });
        ui = G.Win<GameUIWin>(WindowName.GameUI);
        Assert.Equal("000", ui.coinsGet.text);
        Assert.False(ui.rank.gameObject.activeInHierarchy || ui.rightSteerZone.activeInHierarchy);

        // Before the countdown ends a skill tap shows the icon; after Start the same tap leaves it
        // hidden.
        G.Tap("Skill");
        Assert.True(ui.skillIcon.enabled);
        ui = Start();
        G.Tap("Skill");
        Assert.False(ui.skillIcon.enabled);

        // Ink is gone one frame after HideInk, and ShowInk creates it again.
        ui.ShowInk();
        Assert.NotNull(GameObject.Find("Ink(Clone)"));
        ui.HideInk();
        Engine.Step(G.Frame);
        Assert.Null(GameObject.Find("Ink(Clone)"));
        ui.ShowInk();
        Assert.NotNull(GameObject.Find("Ink(Clone)"));

        // The message lasts 2 s, so its label is off after 2.1 s; knock-out time is zero-padded to
        // two digits.
        ui.gameInfo.ShowGameInfo("Last lap!", 2);
        ui.gameInfo.ShowKnockOutTime(5);
        Assert.Equal(new[] { "Last lap!", "05" }, new[] { G.Text("Message"), G.Text("KnockOutTime") });
        Engine.Run(2.1f);
        Assert.False(ui.gameInfo.gameInfoLabel.enabled);
    }
}
