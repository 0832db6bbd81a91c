// Test helpers: start a scene as the example does, step it, and tap, read and find its objects.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class G
{
    /// <summary>
    /// Seconds per step; each helper steps one frame after its action so the scene can react before
    /// the test reads it.
    /// </summary>
    public const float Frame = 0.05f;

    public static void Menu() { Start(Scenes.Menu, null); }

    /// <summary>Starts a level; prepare runs on the fresh saves before the level starts.</summary>
    public static void Race(int level, System.Action prepare = null)
    {
        GlobalData.SelectedLevel = level;
        Start(Singleton<GameData>.Instance.GetLevelScene(level), prepare);
    }

    /// <summary>
    /// The race mode and the tutorial flag are reset before the scene starts; prepare runs after
    /// that and before the first frame.
    /// </summary>
    static void Start(string scene, System.Action prepare)
    {
        GlobalData.gameType = GameType.Racing;
        GlobalData.IsInTutorial = false;
        Scenes.Start(scene);
        if (prepare != null) prepare();
        Engine.Step(Frame);
    }

    public static void Tap(string name) { Send(name, "OnClick"); }

    public static void Send(string name, string message, object arg = null)
    {
        // Find only returns objects that are active, so the assertion also fails when the object
        // exists but is hidden.
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, name + " is not shown");
        go.SendMessage(message, arg);
        Engine.Step(Frame);
    }

    public static void Back()
    {
        Engine.PressKey(KeyCode.Escape);
        Engine.Step(Frame);
    }

    /// <summary>
    /// The cast throws if the window is of another type; a null window gives null.
    /// </summary>
    public static T Win<T>(WindowName name) where T : WindowBase { return (T)UIManager.Instance.GetWindow(name); }

    public static bool Shown(WindowName name)
    {
        WindowBase win = UIManager.Instance.GetWindow(name);
        return win != null && win.gameObject.activeInHierarchy;
    }

    public static UILabel Label(string path) { return GameObject.Find(path).GetComponent<UILabel>(); }
    public static string Text(string path) { return Label(path).text; }
    public static UISprite Sprite(string path) { return GameObject.Find(path).GetComponent<UISprite>(); }
    /// <summary>
    /// Exact string match against the recorded Android calls, arguments included.
    /// </summary>
    public static bool Called(string call) { return AndroidJavaObject.calls.Contains(call); }
}
