// The start: plays the engine's part for the menu and race scenes, stepping the frame loop at 20
// frames a second and taking the player's input as typed commands, one a line (see README.md).
// After each command it prints what the shown windows show.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// One simulated frame lasts 0.05 seconds, which gives 20 frames for each second of game time.
    /// </summary>
    const float Frame = 0.05f;

    public static void Main(string[] args)
    {
        int level;
        // A numeric first argument starts straight in that level's race scene. For example, "7"
        // sets SelectedLevel to 7 and GetLevelScene returns "Chapter2" (7 / 6 + 1 = 2). A missing
        // or non-numeric argument opens the menu instead.
        if (args.Length > 0 && int.TryParse(args[0], out level))
        {
            // This is set before the scene is built, so code that reads the level while the race
            // starts, such as GameData.GetCarNums, sees this level.
            GlobalData.SelectedLevel = level;
            Scenes.Start(Singleton<GameData>.Instance.GetLevelScene(level));
        }
        else Scenes.Start(Scenes.Menu);
        // One frame runs before the first state is printed.
        Engine.Step(Frame);
        Console.WriteLine(State());

        string line;
        // The loop ends when input runs out, because ReadLine returns null, or when the game
        // quits.
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces never produce empty words.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped entirely: they are not echoed, no
            // frame is stepped and no state is printed.
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // An exception from a command, such as a missing word, a bad number or an object that
            // can't be found, skips this command's frame step. The state is still printed
            // afterwards. An unknown command still steps a frame.
            try
            {
                if (!Command(w)) Console.WriteLine("unknown command: " + w[0]);
                Engine.Step(Frame);
            }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            Console.WriteLine(State());
            // This is checked after the state is printed, so the last state appears before the
            // program exits.
            if (Application.isQuitting) { Console.WriteLine("the game has quit"); return; }
        }
    }

    static bool Command(string[] w)
    {
        // Words after the first are arguments and are used without a count check. A missing one
        // throws, and Main catches the exception.
        switch (w[0])
        {
            case "tap": Find(w[1]).SendMessage("OnClick"); return true;
            case "press": Find(w[1]).SendMessage("OnPress", true); return true;
            case "release": Find(w[1]).SendMessage("OnPress", false); return true;
            // A drag carries only an x delta; the y component is always 0.
            case "drag": Find(w[1]).SendMessage("OnDrag", new Vector2(float.Parse(w[2]), 0)); return true;
            case "send":
                int number;
                // An optional fourth word becomes the message argument: an int if it parses,
                // otherwise the raw string, and null when there is no fourth word.
                object arg = w.Length < 4 ? null : int.TryParse(w[3], out number) ? (object)number : w[3];
                Find(w[1]).SendMessage(w[2], arg);
                return true;
            case "back": Engine.PressKey(KeyCode.Escape); return true;
            case "wait": Engine.Run(float.Parse(w[1]), Frame); return true;
            // This frame step plus the one in Main means a level load advances two frames in
            // total.
            case "level": Scenes.LoadLevel(int.Parse(w[1])); Engine.Step(Frame); return true;
            case "menu": Application.LoadLevel(Scenes.Menu); Engine.Step(Frame); return true;
            // The window name must spell a WindowName member exactly, or Parse throws.
            case "popup": UIManager.Instance.ShowPopup1(Parse<WindowName>(w[1])); return true;
            case "jump": UIManager.Instance.JumpToNextWin(Parse<WindowName>(w[1])); return true;
            case "car":
                // These set the standings that CarsManager.GetRank compares. For example, "car 0 2
                // 10.5" gives car 0 lap 2 at distance 10.5.
                CarsManager.Instance.laps[int.Parse(w[1])] = int.Parse(w[2]);
                CarsManager.Instance.distances[int.Parse(w[1])] = float.Parse(w[3]);
                return true;
            case "set": Set(w[1], w[2]); return true;
        }
        return false;
    }

    static GameObject Find(string name)
    {
        // GameObject.Find only finds active objects, so inactive windows and their children can't
        // be targeted.
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    /// <summary>
    /// Enum.Parse is case-sensitive here and throws on an unknown name.
    /// </summary>
    static T Parse<T>(string value) { return (T)Enum.Parse(typeof(T), value); }

    /// <summary>Sets a GlobalData field or a PlayerData value, as the calling window would.</summary>
    static void Set(string name, string value)
    {
        // GlobalData is checked first, so a name that matches both a field and a property sets the
        // field.
        FieldInfo field = typeof(GlobalData).GetField(name);
        PropertyInfo property = typeof(PlayerData).GetProperty(name);
        // A name that matches neither leaves property null, so this line throws, and the command
        // reports an error.
        Type type = field != null ? field.FieldType : property.PropertyType;
        // Enum types parse by member name, for example "set carName BeachCar". Other types convert
        // from the text, for example "set Coin 500", which writes to PlayerPrefs through
        // PlayerData.Coin.
        object v = type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type);
        if (field != null) field.SetValue(null, v);
        else property.SetValue(null, v);
    }

    static string State()
    {
        var sb = new StringBuilder();
        // The first line is always printed, showing "-" as the window when there is no UIManager.
        sb.AppendFormat("  [{0:0.00}s] coins {1}, gems {2}; window {3}", Time.time, PlayerData.Coin, PlayerData.Gem,
            UIManager.Instance != null ? UIManager.Instance.current.ToString() : "-");
        // Without a UIManager, only the first line is printed.
        if (UIManager.Instance == null) return sb.ToString();
        sb.Append("\n  scene:");
        // Every root object except the UI root is listed, with its renderer colour, DragCar turn
        // angle, panel clip offset and a disabled button marked.
        foreach (GameObject go in Engine.Roots().Where(g => g.name != "UI Root"))
        {
            sb.Append(" " + go.name);
            if (go.GetComponent<Renderer>() != null) sb.Append(" " + go.GetComponent<Renderer>().material.color);
            if (go.GetComponent<DragCar>() != null) sb.AppendFormat(" turned {0:0.0}", go.transform.localEulerAngles.y);
            if (go.GetComponent<UIPanel>() != null) sb.AppendFormat(" clip {0:0.0}", go.GetComponent<UIPanel>().clipOffset.x);
            if (go.GetComponent<UIButton>() != null && !go.GetComponent<UIButton>().enabled) sb.Append("[off]");
            sb.Append(";");
        }
        if (UIManager.Instance.dialogPeople.enabled) sb.Append("; speaker " + UIManager.Instance.dialogPeople.spriteName);
        // Only windows that exist and are active in the hierarchy get a line each.
        foreach (WindowBase win in UIManager.Instance.windows.Where(x => x != null && x.gameObject.activeInHierarchy))
        {
            sb.Append("\n  " + win.name + ":");
            // Only enabled behaviours are shown: labels with text (newlines flattened to spaces),
            // sprites with a name, and buttons whose isEnabled is false.
            foreach (MonoBehaviour b in win.GetComponentsInChildren<MonoBehaviour>().Where(b => b.enabled))
            {
                if (b is UILabel && ((UILabel)b).text != "") sb.AppendFormat(" {0}=\"{1}\"", b.name, ((UILabel)b).text.Replace("\n", " "));
                if (b is UISprite && ((UISprite)b).spriteName != "") sb.AppendFormat(" {0}:{1}", b.name, ((UISprite)b).spriteName);
                if (b is UIButton && !((UIButton)b).isEnabled) sb.AppendFormat(" {0}[off]", b.name);
            }
        }
        return sb.ToString();
    }
}
