using UnityEngine;

/// <summary>
/// Set on each car prefab: its height above the ground, its colours, and the switch to a menu
/// display car.
/// </summary>
public class CarSetUp : MonoBehaviour {
    public float distOverGround = 0.3f;
    public Color[] colors = new Color[] { Color.white };
    private int colorIndex;

    /// <summary>
    /// The car stops racing: its other scripts are turned off.
    /// </summary>
    public void SetUIMode() {
        foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) {
            if (b != this) b.enabled = false;
        }
    }

    public void ChangeCarColor() {
        colorIndex = (colorIndex + 1) % colors.Length;
        GetComponent<Renderer>().material.color = colors[colorIndex];
    }
}
