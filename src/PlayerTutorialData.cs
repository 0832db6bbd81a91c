using UnityEngine;

/// <summary>
/// How far the player is through the tutorial, saved.
/// </summary>
public static class PlayerTutorialData {
    public static PlayerTutorialState State {
        get { return (PlayerTutorialState)PlayerPrefs.GetInt("Tutorial", (int)PlayerTutorialState.None); }
    }

    public static bool HasFinishedTutorial() {
        return State == PlayerTutorialState.Finished;
    }

    public static void FinishedCurrentTutorial() {
        if (!HasFinishedTutorial()) {
            PlayerPrefs.SetInt("Tutorial", (int)State + 1);
        }
    }
}
