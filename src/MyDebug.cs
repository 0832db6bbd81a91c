using UnityEngine;

public static class MyDebug {
    // Test builds show bigger prizes on the wheel.
    public static readonly bool Test = false;

    public static void Log(string message) {
        Debug.Log(message);
    }

    public static void Assert(bool condition) {
        if (!condition) Debug.LogError("Assert failed");
    }
}
