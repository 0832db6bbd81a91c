using System.Collections;
using UnityEngine;

/// <summary>
/// The level's flow: the race display, the dialogue or the start props, the countdown, the race
/// clock and the finish.
/// </summary>
public class GameManager : MonoBehaviour {
    public static GameManager Instance { get; private set; }

    public bool startRacing;
    public bool finishRacing;
    private float startTime;
    private float finishTime;

    private GameUIWin GameUI {
        get { return (GameUIWin)UIManager.Instance.GetWindow(WindowName.GameUI); }
    }

    void Awake() {
        Instance = this;
    }

    void Start() {
        Time.timeScale = 1;
        UIManager.Instance.JumpToNextWin(WindowName.GameUI);
        GameUI.InitData();
        if (ShowDialog(false)) {
            GameUI.HideStartProps();
        }
        else {
            GameUI.ShowStartProps();
        }
    }

    /// <summary>
    /// Shows the level's dialogue before or after the race, when it has one.
    /// </summary>
    private bool ShowDialog(bool raceOver) {
        if (!TutorialData.Load(GlobalData.SelectedLevel, raceOver)) return false;
        GlobalData.IsInTutorial = !PlayerTutorialData.HasFinishedTutorial();
        UIManager.Instance.ShowWindow(WindowName.DialogWin);
        return true;
    }

    public void DialogOver() {
        GlobalData.IsInTutorial = false;
        if (!startRacing) {
            GameUI.ShowStartProps();
        }
    }

    public void OnStartPropSelect() {
        GameUI.HideStartProps();
        StartCoroutine("CountDown");
    }

    /// <summary>
    /// The lights count 1, 2, 3 a second apart; the race starts a second after the third.
    /// </summary>
    IEnumerator CountDown() {
        GameUI.ShowTrafficLight();
        for (int i = 1; i <= 3; i++) {
            GameUI.ShowCountDown(i);
            yield return new WaitForSeconds(1f);
        }
        GameUI.HideTrafficLight();
        StartRace();
    }

    private void StartRace() {
        startRacing = true;
        startTime = Time.time;
    }

    /// <summary>
    /// The tutorial's drive starts at once; the dialogue comes back after three seconds of it.
    /// </summary>
    public void TutorialGo() {
        StartRace();
        UIManager.Instance.Invoke("ResumeDialog", 3f);
    }

    public float GetRacingTime() {
        if (!startRacing) return 0;
        return (finishRacing ? finishTime : Time.time) - startTime;
    }

    public void Pause() {
        Time.timeScale = 0;
    }

    void Update() {
        if (!startRacing || finishRacing) return;
        if (CarsManager.Instance.GetPlayerLap() < Singleton<GameData>.Instance.GetLaps()) return;

        finishRacing = true;
        finishTime = Time.time;
        GlobalData.rank = CarsManager.Instance.GetPlayerRank();
        ShowDialog(true);
    }
}
