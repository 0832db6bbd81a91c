/*
 * Hides the rank display by deactivating its object and all children.
 */
using UnityEngine;

public class Rank : MonoBehaviour {
    public void Hide() {
        gameObject.SetActiveRecursively(false);
    }
}
