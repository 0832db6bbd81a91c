/*
 * Spins the object around its local up axis as the player drags horizontally.
 */
using UnityEngine;

public class DragCar : MonoBehaviour {
    public float rotationSpeed = 100f;

    Transform mTransform;

    void Awake() {
        mTransform = transform;
    }

    void OnDrag(Vector2 delta) {
        // Scales by screen dpi with a floor of 100, which also keeps a reported dpi of 0 from
        // dividing by zero.
        float rotationMult = Mathf.Max(Screen.dpi, 100f);

        // Apply the rotation
        if (NGUITools.GetActive(this))
            mTransform.Rotate(Vector3.up, -delta.x / rotationMult * rotationSpeed, Space.Self);
    }
}
