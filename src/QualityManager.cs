/// <summary>
/// The graphics quality the game runs at; on Low, unused assets are freed when models unload.
/// </summary>
public static class QualityManager {
    public static Quality CurrentQuality = Quality.High;
}
