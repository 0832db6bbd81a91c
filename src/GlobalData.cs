/// <summary>
/// Choices handed from one window or scene to the next.
/// </summary>
public static class GlobalData {
    public static CarUpadeteType carUpdateType;
    public static CarName carName;
    public static int SelectedLevel;
    // The player's rank when the race finished.
    public static int rank;
    public static GameType gameType = GameType.Racing;
    public static bool IsInTutorial;
}
