/// <summary>
/// The dialogue scripts: the first level's tutorial, the upgrade lesson after it, the start-prop
/// lesson on the second level, and the bosses' lines before and after their races.
/// </summary>
public static class TutorialData {
    /// <summary>
    /// One dialogue step: what to show and, for steps that show text, the text; action steps carry
    /// no line.
    /// </summary>
    private class Step {
        public TutorialShowType type;
        public string line;

        public Step(TutorialShowType type, string line = null) {
            this.type = type;
            this.line = line;
        }
    }

    /// <summary>
    /// Shorthand for a ShowLine step with the given text.
    /// </summary>
    private static Step Line(string line) {
        return new Step(TutorialShowType.ShowLine, line);
    }

    /// <summary>
    /// Chosen for level 0 before the race while the saved state is None; its last step, GameStart,
    /// begins the race.
    /// </summary>
    private static readonly Step[] firstRace = {
        Line("Welcome to the races! I'm Suger, and I'll show you the ropes."),
        Line("First, choose how you want to steer."),
        new Step(TutorialShowType.ShowSteeringType),
        new Step(TutorialShowType.ShowCarMove),
        Line("Steer to stay on the road."),
        new Step(TutorialShowType.ShowSteer),
        Line("Press the brake before sharp corners."),
        new Step(TutorialShowType.ShowBrake),
        Line("That's all you need. Now win the race!"),
        new Step(TutorialShowType.GameStart),
    };

    /// <summary>
    /// Chosen for level 0 after the race once the state is Level1; its last step is JumpLv2.
    /// </summary>
    private static readonly Step[] carUpdate = {
        Line("Nice driving! Now let's make your car faster."),
        new Step(TutorialShowType.ShowCar),
        Line("Upgrades need coins and parts."),
        new Step(TutorialShowType.ShowCarUpdateInfo),
        Line("Here are the parts for your first upgrade."),
        new Step(TutorialShowType.ShowAddDrop),
        Line("Now tap Level Up."),
        new Step(TutorialShowType.ShowLevelUp),
        Line("Great! On to the next race."),
        new Step(TutorialShowType.JumpLv2),
    };

    /// <summary>
    /// Chosen for level 1 before the race in state Level1; the two speaker steps carry their own
    /// text, and the prop step carries none.
    /// </summary>
    private static readonly Step[] startProp = {
        new Step(TutorialShowType.ShowBigBossLine, "So you're the new racer? You'll never catch me!"),
        new Step(TutorialShowType.ShowNormalLine, "Don't listen to him. A start prop gives you a head start."),
        new Step(TutorialShowType.ShowStartProp),
        Line("Tap a prop to use it. The first one is free."),
        new Step(TutorialShowType.GameStart),
    };

    /// <summary>
    /// Boss levels, before or after the race; the ShowBossLine step has no text, so its line comes
    /// from GetBossLine.
    /// </summary>
    private static readonly Step[] boss = {
        new Step(TutorialShowType.ShowBossLine),
        new Step(TutorialShowType.GameStart),
    };

    // One row per boss (levels 11, 23, 35, 47, 59), one column per BossLineType.
    private static readonly string[,] bossLines = {
        { "This beach is mine. Try to keep up!", "Sand in my engine... you got lucky.", "Go home and practise!" },
        { "Nobody passes me in the city.", "You drive like a pro. I'll be back.", "Too slow for my streets." },
        { "The forest roads will eat you alive.", "You found the fast line. Well done.", "Lost in the trees again?" },
        { "Ice is no place for beginners.", "You kept your grip. Respect.", "Slipped and spun, just as I said." },
        { "I am the fastest of them all!", "Impossible... you are the champion now.", "No one beats the boss." },
    };

    /// <summary>
    /// The loaded script and the index of the step that GetShowType returned last; one dialogue at
    /// a time, since each Load replaces both.
    /// </summary>
    private static Step[] script;
    private static int current;

    /// <summary>
    /// Picks the level's dialogue before or after the race and starts it from the top; false when
    /// the level has none.
    /// </summary>
    public static bool Load(int level, bool raceOver) {
        PlayerTutorialState state = PlayerTutorialData.State;
        script = null;
        if (level == 0 && !raceOver && state == PlayerTutorialState.None) script = firstRace;
        if (level == 0 && raceOver && state == PlayerTutorialState.Level1) script = carUpdate;
        if (level == 1 && !raceOver && state == PlayerTutorialState.Level1) script = startProp;
        // Runs last and overrides any earlier pick, whatever raceOver or the saved state: level 23
        // gives 23 % 12 = 11, so it gets the boss script.
        if (level % 12 == 11) script = boss;
        // Starting at -1 makes the first GetShowType call land on step 0.
        current = -1;
        return script != null;
    }

    /// <summary>
    /// Moves to the next step; past the end the dialogue is over.
    /// </summary>
    public static TutorialShowType GetShowType() {
        current++;
        // Needs a Load that returned true, since script is otherwise null; past the end it keeps
        // answering GameStart.
        return current < script.Length ? script[current].type : TutorialShowType.GameStart;
    }

    public static string GetNextStr() {
        // Reads the step that GetShowType returned last, so call it after that call; steps built
        // without text give null.
        return script[current].line;
    }

    public static string GetBossLine(int level, BossLineType type) {
        // The row is level / 12: level 11 gives row 0 and 59 gives row 4, which covers levels 0 to
        // 59. The column is the BossLineType's value.
        return bossLines[level / 12, (int)type];
    }
}
