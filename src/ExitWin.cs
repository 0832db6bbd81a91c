/*
 * Quit-confirmation popup. Yes sets an alarm and quits the application, while No and the back key
 * close the popup through UIManager.
 */
using UnityEngine;

public class ExitWin : WindowBase {
    public Transform upObj;
    public Transform lowerObj;
    public bool showing;

    public override void Hide() {
        gameObject.SetActiveRecursively(false);
    }

    public override void Show() {
        gameObject.SetActiveRecursively(true);
    }

    public void OnEnable() {
    }

    public override void OnEscape() {
        UIManager.Instance.ClosePopup1();
    }

    void Update() {
    }

    private void ShowWithAd() {
        this.upObj.localPosition = new Vector3(0, 205, 0);
        this.lowerObj.localPosition = new Vector3(0, -185, 0);
    }

    private void ShowWithoutAd() {
        this.upObj.localPosition = new Vector3(0, 80, 0);
        this.lowerObj.localPosition = new Vector3(0, -50, 0);
    }

    /// <summary>
    /// The alarm is set before Quit, so it is scheduled before the application exits.
    /// </summary>
    public void YesBtOnClick() {
        AlarmManager.SetAlarm();
        Application.Quit();
    }

    public void NoBtOnClick() {
        UIManager.Instance.ClosePopup1();
    }

    public void MoregameBtOnClick() {
        
    }
}
