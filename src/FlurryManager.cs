using UnityEngine;

/// <summary>
/// Analytics events, each written under its FlurryInfo key with its values (no analytics SDK here).
/// </summary>
public static class FlurryManager {
    public static void CarUpdate(int car, string type, int level) {
        LogEvent(FlurryInfo.CarUpdate, "car" + car + " " + type + " lv" + level);
    }

    public static void Lottery(int gems) {
        LogEvent(FlurryInfo.Lottery, gems + " gems");
    }

    public static void LotteryCar05() {
        LogEvent(FlurryInfo.GetCar, "Car05 from lottery");
    }

    public static void TutorialPass(int step) {
        LogEvent(FlurryInfo.TutorialPass, step.ToString());
    }

    private static void LogEvent(FlurryInfo key, string values) {
        Debug.Log("flurry " + key + ": " + values);
    }
}
