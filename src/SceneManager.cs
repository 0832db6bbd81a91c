/*
 * Loads the named scene through Application.LoadLevel, replacing the current scene.
 */
using UnityEngine;

public static class SceneManager {
    public static void MoveToGameScene(string scene) {
        Application.LoadLevel(scene);
    }
}
