using UnityEngine;

/// <summary>
/// Asks the Android activity to set the reminder alarm that brings the player back.
/// </summary>
public static class AlarmManager {
    public static void SetAlarm() {
        AndroidJavaObject jj = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jj.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("setAlarm");
    }
}
