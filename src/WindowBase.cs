using UnityEngine;

/// <summary>
/// A window or popup that UIManager shows, hides and hands the back key to.
/// </summary>
public abstract class WindowBase : MonoBehaviour {
    public abstract void Show();
    public abstract void Hide();
    public abstract void OnEscape();
}
