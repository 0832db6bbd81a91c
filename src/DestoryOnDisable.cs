/*
 * Destroys its own GameObject immediately when the application quits.
 */
using UnityEngine;

public class DestoryOnDisable : MonoBehaviour {    
    void OnApplicationQuit() {    
        DestroyImmediate(this.gameObject);    
    }    
}
