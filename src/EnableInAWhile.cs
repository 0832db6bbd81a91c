/*
 * Disables the object's UIButton on start and re-enables it one second later.
 */
using UnityEngine;

public class EnableInAWhile : MonoBehaviour {
    // Use this for initialization
    void Start() {
        GetComponent<UIButton>().enabled = false;
        Invoke("EnableCollider", 1.0f);
    }

    void EnableCollider()    {
        GetComponent<UIButton>().enabled = true;
    }
}
