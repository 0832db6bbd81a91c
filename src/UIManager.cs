using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides the windows: one current window, two popup layers above it, and the back key
/// for the topmost. Also holds the dialogue speaker's portrait and the tutorial's hooks.
/// </summary>
public class UIManager : MonoBehaviour {
    public static UIManager Instance { get; private set; }

    /// <summary>
    /// Set in the scene, indexed by WindowName. A window that is missing (or was destroyed) is
    /// loaded from the prefab "UI/" + its name when it is shown.
    /// </summary>
    public WindowBase[] windows = new WindowBase[(int)WindowName.WindowCount];
    public UISprite dialogPeople;

    public WindowName current = WindowName.NULL;
    // Each popup layer is a stack: a popup opened over another returns to it when closed.
    private List<WindowName> popups1 = new List<WindowName>();
    private List<WindowName> popups2 = new List<WindowName>();

    void Awake() {
        Instance = this;
    }

    void Update() {
        if (!Input.GetKeyDown(KeyCode.Escape)) return;
        WindowName top = popups2.Count > 0 ? Top(popups2) : popups1.Count > 0 ? Top(popups1) : current;
        WindowBase win = GetWindow(top);
        if (win != null) win.OnEscape();
    }

    public WindowBase GetWindow(WindowName name) {
        return name == WindowName.NULL ? null : windows[(int)name];
    }

    private WindowBase LoadWindow(WindowName name) {
        WindowBase win = GetWindow(name);
        if (win != null || name == WindowName.NULL) return win;
        GameObject prefab = Resources.Load("UI/" + name) as GameObject;
        if (prefab == null) return null;
        win = NGUITools.AddChild(gameObject, prefab).GetComponent<WindowBase>();
        windows[(int)name] = win;
        return win;
    }

    /// <summary>
    /// A window that this scene does not hold is still recorded as the current one. The open
    /// popups of both layers are closed first, the top first.
    /// </summary>
    public void JumpToNextWin(WindowName next) {
        while (popups2.Count > 0) ClosePopup2();
        while (popups1.Count > 0) ClosePopup1();
        HideWindow(current);
        WindowName pre = current;
        current = next;
        ShowWindow(next);
        if (UI3dScene.Instance != null) UI3dScene.Instance.OnUIWinChange(pre, next);
    }

    public void ShowWindow(WindowName name) {
        WindowBase win = LoadWindow(name);
        if (win != null) win.Show();
    }

    public void HideWindow(WindowName name) {
        WindowBase win = GetWindow(name);
        if (win != null) win.Hide();
    }

    private static WindowName Top(List<WindowName> popups) {
        return popups[popups.Count - 1];
    }

    public void ShowPopup1(WindowName name) {
        ShowPopup(popups1, name, LayerName.Popup1Layer);
    }

    public void ShowPopup2(WindowName name) {
        ShowPopup(popups2, name, LayerName.Popup2Layer);
    }

    private void ShowPopup(List<WindowName> popups, WindowName name, string layer) {
        popups.Remove(name);
        popups.Add(name);
        WindowBase win = LoadWindow(name);
        if (win == null) return;
        win.gameObject.layer = LayerMask.NameToLayer(layer);
        win.Show();
    }

    public void ClosePopup1() {
        ClosePopup(popups1);
    }

    public void ClosePopup2() {
        ClosePopup(popups2);
    }

    private void ClosePopup(List<WindowName> popups) {
        if (popups.Count == 0) return;
        HideWindow(Top(popups));
        popups.RemoveAt(popups.Count - 1);
    }

    /// <summary>
    /// Closes whichever popup layer the window is on.
    /// </summary>
    public void ClosePopup(WindowBase win) {
        if (popups2.Count > 0 && GetWindow(Top(popups2)) == win) ClosePopup2();
        else ClosePopup1();
    }

    public void HideDialog() {
        HideWindow(WindowName.DialogWin);
    }

    /// <summary>
    /// Brings the dialogue back after a tutorial step, and with it the next step.
    /// </summary>
    public void ResumeDialog() {
        ShowWindow(WindowName.DialogWin);
    }

    public void ShowDialogPeople(CharacterName character) {
        dialogPeople.enabled = true;
        dialogPeople.spriteName = character.ToString();
    }

    public void ChangeDialogPeople(CharacterName character) {
        dialogPeople.spriteName = character.ToString();
    }

    public void HideDialogPeople() {
        dialogPeople.enabled = false;
    }

    private GameUIWin GameUI {
        get { return (GameUIWin)GetWindow(WindowName.GameUI); }
    }

    private CarUpdate CarUpdateWin {
        get { return (CarUpdate)GetWindow(WindowName.CarUpdate); }
    }

    /// <summary>
    /// Points at the brake; the dialogue goes on once the player presses it.
    /// </summary>
    public void TutorialShowBrake() {
        GameUI.ShowArrow();
        GameUI.RegisterBrakeListener(OnTutorialBrake);
    }

    private void OnTutorialBrake(GameObject go, bool pressed) {
        if (!pressed) return;
        GameUI.UnRegisterBrakeListener(OnTutorialBrake);
        GameUI.HideArrow();
        ResumeDialog();
    }

    public void TutorialShowStartProp() {
        GameUI.ShowStartProps();
        Invoke("ResumeDialog", 1f);
    }

    public void TutorialShowCar() {
        JumpToNextWin(WindowName.CarData);
        Invoke("ResumeDialog", 1f);
    }

    public void TutorialShowCarUpdate() {
        GlobalData.carName = PlayerData.Car;
        GlobalData.carUpdateType = CarUpadeteType.Acceleration;
        ShowPopup1(WindowName.CarUpdate);
        Invoke("ResumeDialog", 1f);
    }

    public void TutorialAddDrop() {
        CarUpdateWin.SetFull();
        Invoke("ResumeDialog", 1f);
    }

    /// <summary>
    /// Lifts the level-up button onto the tutorial layer; the dialogue goes on once it is tapped.
    /// </summary>
    public void TutorialShowLevelUp() {
        GameObject bt = CarUpdateWin.bt.gameObject;
        bt.layer = LayerMask.NameToLayer(LayerName.TutorialLayer);
        UIEventListener.Get(bt).onClick += OnTutorialLevelUp;
    }

    private void OnTutorialLevelUp(GameObject bt) {
        UIEventListener.Get(bt).onClick -= OnTutorialLevelUp;
        bt.layer = CarUpdateWin.gameObject.layer;
        ResumeDialog();
    }
}
