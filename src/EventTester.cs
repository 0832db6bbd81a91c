using UnityEngine;

/// <summary>
/// Simple example script showing how NGUI's new event system works.
/// To start, attach this script to some object that has a collider.
/// Make sure that there is also a UICamera in the scene.
/// </summary>

public class EventTester : MonoBehaviour {
    /// <summary>
    /// Hover event.
    /// </summary>
    void OnHover(bool state) {
        Debug.Log(name + " Hover: " + state);
    }

    /// <summary>
    /// Press event.
    /// </summary>
    void OnPress(bool state) {
        Debug.Log(name + " Pressed: " + state);
    }

    /// <summary>
    /// Click event is only sent if press and release both happen on this object.
    /// </summary>
    void OnClick() {
        Debug.Log(name + " Clicked");
    }

    /// <summary>
    /// NGUI generates drag events for mouse events as well as touch events.
    /// </summary>
    void OnDrag(Vector2 delta) {
        Debug.Log(name + " Drag: " + delta);
    }

    /// <summary>
    /// Drop event is generated when an item is being dragged on top of this object,
    /// and the player presses and releases the mouse.
    /// </summary>
    void OnDrop(GameObject droppedObject) {
        // Receives the dragged object, not this one; its name is logged first.
        Debug.Log(droppedObject.name + " dropped on " + name);
    }

    /// <summary>
    /// Example of OnSelect in action.
    /// </summary>
    void OnSelect(bool state) {
        Debug.Log(name + " Selected: " + state);
    }

    /// <summary>
    /// Tooltip change event.
    /// </summary>
    void OnTooltip(bool state) {
        Debug.Log("Show " + name + "'s Tooltip: " + state);
    }

    /// <summary>
    /// Scroll wheel event.
    /// </summary>
    void OnScroll(float delta) {
        Debug.Log("Scroll of " + delta + " on " + name);
    }
}
