/*
 * Runs the in-race HUD. Start repeats UpdateUI every 0.13 seconds; it waits for the race to start,
 * then refreshes time, lap, held prop and rank until the race finishes. InitData sets the labels
 * for the game type, and Show restores the start-props panel from a static flag. The Register
 * methods let other code attach handlers to the brake, steering, prop and skill buttons. Pause
 * opens the pause window through UIManager only during an active race outside the tutorial, and
 * the VidioAction callback also goes through it.
 */
using UnityEngine;
using System.Text;

public class GameUIWin : WindowBase {
    public GameObject RightBrake;
    public GameObject rightSteerZone;
    public GameObject leftSteerZone;

    public GameObject skill;
    public UISprite skillIcon;
    public GameObject prop;

    public UIPanel panel;
    public UISprite arrow;

    public UILabel lapGap;
    public UILabel coinsGet;
    public UISprite coins;

    public UILabel totalLaps;
    public UILabel currentLaps;
    public UILabel players;
    public UILabel time;
    public UILabel rankTailer;
    public UISprite rank;
    public Rank rk;

    public UISprite propIcon;
    public UILabel propNumLable;
    public TrafficLight trafficLight;
    public StartProps startProps;
    public GameMessageShow gameInfo;
    public UIShowPropAttack showPropAttack;
    /// <summary>
    /// Last rank drawn; UpdateUI redraws only when the reported rank differs.
    /// </summary>
    private int currentRank = 0;

    /// <summary>
    /// Both arrays are indexed by rank 1..6 and index 0 is unused; a rank above 6 would throw in
    /// SetRank.
    /// </summary>
    private string[] rankStr = new string[] {
        string.Empty, "No1", "No2", "No3", "No4","No5","No6"
    };

    private string[] rankTailerStr = new string[] {
        string.Empty, "ST","ND","RD","TH","TH","TH"
    };

    private GameObject inkBg;
    private PropType propType;
    private int propNum;
    private bool hasStartGame = false;
    private StringBuilder timeSB = new StringBuilder(32);

    /// <summary>
    /// Static, so the start-props state carries over to a newly shown or recreated window.
    /// </summary>
    private static bool isShowStartProp = false;

    void Start() {
        // Unsubscribed in OnDestroy, since the static event would otherwise keep calling a
        // destroyed window.
        YAdsController.VidioAction += VidioReward;
        InvokeRepeating("UpdateUI", 0, 0.13f);
        RegisterSkillListener(HasUseSkill);
    }

    void OnEnable() {
        // Accelerometer control hides both touch steering zones; every other control type shows
        // them.
        if (PlayerData.controlType == ControlType.Acceleration) {
            this.DisableSteer();
        }
        else {
            this.EnableSteer();
        }
    }

    void UpdateUI() {
        // Until the race starts, each tick only copies startRacing and leaves the clock label
        // untouched.
        if (!hasStartGame) {
            hasStartGame = GameManager.Instance.startRacing;
            return;
        }
        float seconds = GameManager.Instance.GetRacingTime();
        timeSB.Length = 0;
        // Minutes and seconds with hundredths: 75.5 seconds gives 01:15.50.
        timeSB.AppendFormat("{0:00}:{1:00.00}", (int)seconds / 60, seconds % 60);
        this.time.text = timeSB.ToString();

        // The time is drawn once more after the finish so the final value shows, then the repeat
        // is cancelled.
        if (GameManager.Instance.finishRacing) {
            this.CancelInvoke("UpdateUI");
            return;
        }

        //update lap
        if (GlobalData.gameType != GameType.Knockout) {
            int lap = CarsManager.Instance.GetPlayerLap();
            // The lap count is zero-based, so it is shown plus one; knockout races have no laps.
            this.currentLaps.text = (lap + 1).ToString();
        }

        this.SetProp();

        // Timing races have no rank, so rank and player count are skipped.
        if (GlobalData.gameType == GameType.Timing) {
            return;
        }

        int playerRank = CarsManager.Instance.GetPlayerRank();

        // A -1 from GetPlayerRank is ignored and keeps the last shown rank.
        if (playerRank != currentRank && playerRank != -1) {
            this.currentRank = playerRank;
            this.SetRank(currentRank);
        }

        this.players.text = CarsManager.Instance.carsNumber.ToString();
    }

    public void ShowStartProps() {
        this.startProps.gameObject.SetActiveRecursively(true);
        this.startProps.Show();
        isShowStartProp = true;
    }

    public void HideStartProps() {
        this.startProps.gameObject.SetActiveRecursively(false);
        isShowStartProp = false;
    }

    public void SetSkill() {
        PropType prop = Singleton<GameData>.Instance.GetCharacterProp(PlayerData.character);
        this.skillIcon.spriteName = GameData.GetPropSpriteName(prop);
    }

    public void SetProp() {
        PropType prop = PropType.NULL;
        CarsManager.Instance.GetPlayerPropData(out prop, out propNum);

        // The icon is toggled only when the prop changes: hidden when the new prop is NULL, shown
        // when the old one was NULL.
        if (this.propType != prop) {

            if (prop == PropType.NULL) {
                propIcon.enabled = false;
            }

            if (this.propType == PropType.NULL) {
                propIcon.enabled = true;
            }

            if (prop != PropType.NULL) {
                this.propIcon.spriteName = GameData.GetPropSpriteName(prop);
            }
            this.propType = prop;
        }

        if (prop == PropType.SpeedUpItem && propNum > 1) {
            propNumLable.enabled = true;
            // Only a speed-up stack above one shows a count; 3 shows X3 and any other count above
            // 1 shows X2.
            propNumLable.text = propNum == 3 ? "X3" : "X2";
        }
        else {
            propNumLable.enabled = false;
        }
    }

    public void InitData() {
        // Knockout hides the lap labels, and Coin hides the rank and shows a coin counter from
        // 000. Other types start the rank at GameData's car count.
        if (GlobalData.gameType == GameType.Knockout) {
            this.totalLaps.enabled = false;
            this.currentLaps.enabled = false;
            this.lapGap.enabled = false;
        } else {
            this.totalLaps.text = Singleton<GameData>.Instance.GetLaps().ToString();
            this.currentLaps.text = 1.ToString();
        }

        this.time.text = "00:00.00";

        if (GlobalData.gameType == GameType.Coin) {
            this.rk.Hide();
            this.rank.gameObject.SetActiveRecursively(false);
            this.coinsGet.enabled = true;
            this.coins.enabled = true;
            this.SetCoins(0);
        } else {
            int rankNum = Singleton<GameData>.Instance.GetCarNums();
            this.players.text = rankNum.ToString();
            currentRank = rankNum;
            this.SetRank(currentRank);
        }

        this.SetProp();
        
        this.SetSkill();
    }

    //设置排名
    public void SetRank(int rk) {
        this.rank.spriteName = this.rankStr[rk];
        this.rankTailer.text = this.rankTailerStr[rk];
    }

    public void ShowInk() {
        // The ink prefab is loaded once and reactivated on later calls while it still exists.
        if (this.inkBg == null) {
            GameObject obj = Resources.Load("UI/Ink") as GameObject;
            inkBg = NGUITools.AddChild(this.gameObject, obj);
        }
        else {
            inkBg.SetActiveRecursively(true);
        }
    }

    public void HideInk() {
        if (inkBg != null) {
            inkBg.SetActiveRecursively(false);
            // Destroy takes effect at frame end; afterwards Unity's null check on inkBg is true,
            // so ShowInk loads a new copy.
            GameObject.Destroy(this.inkBg);
        }
    }

    public void HasUseSkill(GameObject go) {
        // Clicks before the race starts are ignored, and the skill stays available.
        if (!GameManager.Instance.startRacing) {
            return;
        }
        this.skill.GetComponent<UIButton>().enabled = false;
        this.skillIcon.enabled = false;
        // Clearing onClick removes every listener added through RegisterSkillListener, so this
        // button cannot trigger the skill again.
        UIEventListener.Get(this.skill).onClick = null;
    }

    public void DisableSteer() {
        this.rightSteerZone.active = false;
        this.leftSteerZone.active = false;
    }

    public void EnableSteer() {
        this.rightSteerZone.active = true;
        this.leftSteerZone.active = true;
    }

    public void RegisterBrakeListener(UIEventListener.BoolDelegate m) {
        // UIEventListener.Get adds the listener component if absent; UnRegister must pass the same
        // delegate to remove it.
        UIEventListener.Get(this.RightBrake).onPress += m;
    }

    public void UnRegisterBrakeListener(UIEventListener.BoolDelegate m) {
        UIEventListener.Get(this.RightBrake).onPress -= m;
    }
    
    

    public void RegisterRightSteerListener(UIEventListener.BoolDelegate m) {
        UIEventListener.Get(this.rightSteerZone).onPress += m;
    }

    public void UnRegisterRightSteerListener(UIEventListener.BoolDelegate m) {
        UIEventListener.Get(this.rightSteerZone).onPress -= m;
    }

    public void RegisterLeftSteerListener(UIEventListener.BoolDelegate m) {
        UIEventListener.Get(this.leftSteerZone).onPress += m;
    }

    public void UnRegisterLeftSteerListener(UIEventListener.BoolDelegate m) {
        UIEventListener.Get(this.leftSteerZone).onPress -= m;
    }

    public void RegisterPropListener(UIEventListener.VoidDelegate m) {
        UIEventListener.Get(this.prop).onClick += m;
    }

    public void RegisterSkillListener(UIEventListener.VoidDelegate m) {
        UIEventListener.Get(this.skill).onClick += m;
    }

    public void Pause() {
        // Pausing is refused in the tutorial, on level 0 until the tutorial is done, before the
        // start and after the finish.
        if (GlobalData.IsInTutorial) return;
        if (GlobalData.SelectedLevel == 0 && !PlayerTutorialData.HasFinishedTutorial()) {
            return;
        }

        if (!GameManager.Instance.startRacing) {
            return;
        }

        if (GameManager.Instance.finishRacing) {
            return;
        }

        // Ads are requested before the game is paused and the pause window opens.
        YAdsController.ShowFullVideo(1, "暂停界面全屏视频");
        YAdsController.ShowInsert(2, "暂停界面插屏2");
        

        GameManager.Instance.Pause();
        UIManager.Instance.JumpToNextWin(WindowName.Pause);
    }

    public override void Hide() {
        gameObject.SetActiveRecursively(false);
    }

    public override void Show() {
        gameObject.SetActiveRecursively(true);
        switch (GlobalData.gameType) {
            case GameType.Racing:
                break;
            case GameType.Timing:
                this.rank.gameObject.SetActiveRecursively(false);
                break;
        }

        // Reapplies the static flag, so the start-props panel matches its state from before the
        // window was hidden.
        if (isShowStartProp) {
            this.ShowStartProps();
        }
        else {
            this.HideStartProps();
        }
    }

    public override void OnEscape() {
        // The back key does nothing while start props are on screen; otherwise it pauses.
        if (isShowStartProp) return;
        this.Pause();
    }

    public void ShowTrafficLight() {
        this.trafficLight.Show();
    }

    public void ShowCountDown(int t) {
        this.trafficLight.SetLights(t);
    }

    public void HideTrafficLight() {
        // The traffic light object is destroyed, not hidden.
        GameObject.Destroy(this.trafficLight.gameObject);
    }

    public void Refresh() {
        MyDebug.Log("Refresh");
        // Checks that the start-props object still exists before refreshing it.
        if (this.startProps.gameObject) {
            this.startProps.Show();
        }
    }

    public void SetCoins(int coins) {
        // Pads to three digits: 7 shows 007.
        coinsGet.text = string.Format("{0:000}", coins);
    }

    public void ShowArrow() {
        this.arrow.enabled = true;
        this.panel.enabled = true;
        this.panel.gameObject.layer = LayerMask.NameToLayer(LayerName.TutorialLayer);
        this.arrow.gameObject.layer = LayerMask.NameToLayer(LayerName.TutorialLayer);
    }

    public void HideArrow() {
        this.arrow.enabled = false;
        this.panel.enabled = false;
        this.panel.gameObject.SetActiveRecursively(false);
    }

    void OnDestroy() {
        YAdsController.VidioAction -= VidioReward;
    }

    void VidioReward(int num) {
        // The VidioAction callback opens the pause screen through Pause, so all of its guards
        // apply.
        this.Pause();
    }
}
