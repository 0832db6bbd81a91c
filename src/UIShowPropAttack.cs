using UnityEngine;

/// <summary>
/// Shows the props that hit the player; nothing in this code calls it yet.
/// </summary>
public class UIShowPropAttack : MonoBehaviour {
}
