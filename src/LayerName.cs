/// <summary>
/// Layer names; the tutorial and popup layers are drawn above the windows.
/// </summary>
public static class LayerName {
    public const string TutorialLayer = "Tutorial";
    public const string Popup1Layer = "Popup1";
    public const string Popup2Layer = "Popup2";
}
