/*
 * Drives the tutorial and story dialog box. Show picks a speaker portrait from the selected level
 * and schedules the box's tween to start 0.3 seconds later. Update polls that deadline on real
 * time, so a zero timeScale does not stall it. Continue, reached through ShowContent, asks
 * TutorialData for the next step type and either shows a line of text or hands control to
 * UIManager or GameManager for an interactive step. Steps that are not text lines shrink the box
 * and hide the portrait while showing is set, and GameStart ends the tutorial and destroys this
 * window.
 */
using UnityEngine;

public class DialogWin : WindowBase {
    public static int linesNum = 3;

    public UITweener dialog;
    public UILabel dialogContent;
    public UIButton bgButton;

    private GameObject steerAccGObj;
    /// <summary>
    /// True from Show until BackScale. It guards FinishShowDialog and the shrink in Continue so
    /// they do not run twice.
    /// </summary>
    private bool showing;
    private bool callPlayForward;
    private float callPlayForwardTime;

    private CharacterName dialogCharacter;

    public override void Hide() {
        gameObject.SetActiveRecursively(false);
    }

    public override void Show() {
        gameObject.SetActiveRecursively(true);
        // Starts from zero scale, so the box stays invisible during the 0.3 second delay before
        // PlayForward.
        this.dialog.transform.localScale = Vector3.zero;
        this.dialog.ResetToBeginning();
        this.callPlayForward = true;
        this.GetDialogCharacter();
        UIManager.Instance.ShowDialogPeople(this.dialogCharacter);
        this.callPlayForwardTime = Time.realtimeSinceStartup + 0.3f;
        this.showing = true;
    }

    void GetDialogCharacter() {
        // Levels 1 and 59 both use Shylock; any level not listed, including 0, uses Suger.
        switch (GlobalData.SelectedLevel) {
            case 1:
                this.dialogCharacter = CharacterName.Shylock;
                break;
            case 11:
                this.dialogCharacter = CharacterName.Suger;
                break;
            case 23:
                this.dialogCharacter = CharacterName.Lunel;
                break;
            case 35:
                this.dialogCharacter = CharacterName.Stark;
                break;
            case 47:
                this.dialogCharacter = CharacterName.Calhoun;
                break;
            case 59:
                this.dialogCharacter = CharacterName.Shylock;
                break;
            default:
                this.dialogCharacter = CharacterName.Suger;
                break;
        }
    }

    public void Update() {
        // Fires once: the flag is cleared right after PlayForward, so later frames skip it.
        if (this.callPlayForward && Time.realtimeSinceStartup > this.callPlayForwardTime) {
            this.PlayForward();
            this.callPlayForward = false;
        }
    }

    public void FinishShowDialog() {
        if (!this.showing) {
            return;
        }
        // The background button advances the dialog; interactive steps disable it until they
        // finish.
        this.bgButton.enabled = true;
        this.ShowContent();
    }

    public void ShowContent() {
        dialogContent.enabled = true;
        this.Continue();
    }

    public void PlayForward() {
        // Shows the portrait again, since Continue hides it after any step that is not a text
        // line.
        UIManager.Instance.ShowDialogPeople(this.dialogCharacter);
        dialog.PlayForward();
    }

    public void BackScale() {
        // Later calls do nothing until Show sets showing again.
        if (!showing)
            return;
        dialog.ResetToBeginning();
        showing = false;
    }

    /// <summary>
    /// The back key has no effect while this dialog is open.
    /// </summary>
    public override void OnEscape() {

    }

    public void Continue() {
        // The step type is read once and also decides the shrink at the end, so each call handles
        // exactly one step.
        TutorialShowType type = TutorialData.GetShowType();
        MyDebug.Log(type.ToString());
        switch (type) {
            case TutorialShowType.ShowLine:
                dialogContent.text = TutorialData.GetNextStr();
                ActiveAnimation.Play(dialogContent.animation, "Button", AnimationOrTween.Direction.Forward);
                break;
            case TutorialShowType.ShowSteeringType:
                // Interactive steps add a Resources prefab as a child and disable bgButton, so
                // background taps cannot skip the step.
                NGUITools.AddChild(this.gameObject, (GameObject)Resources.Load("UI/SteerType"));
                this.bgButton.enabled = false;
                break;
            case TutorialShowType.ShowCarMove:
                UIManager.Instance.HideDialog();
                GameManager.Instance.TutorialGo();
                break;
            case TutorialShowType.ShowSteer:
                // Only the Acceleration and Touch control types get a prefab; any other type
                // leaves bgButton enabled.
                if (PlayerData.controlType == ControlType.Acceleration) {
                    this.steerAccGObj = NGUITools.AddChild(this.gameObject, (GameObject)Resources.Load("UI/SteerAcc"));
                    this.bgButton.enabled = false;
                }
                else if (PlayerData.controlType == ControlType.Touch) {
                    NGUITools.AddChild(this.gameObject, (GameObject)Resources.Load("UI/SteerTouch"));
                    this.bgButton.enabled = false;
                }

                break;
            case TutorialShowType.ShowBrake:
                this.bgButton.enabled = false;
                UIManager.Instance.TutorialShowBrake();
                break;
            case TutorialShowType.GameStart:
                UIManager.Instance.HideDialog();
                // Tells the game the dialog is over and marks the current tutorial finished before
                // this window is destroyed.
                GameManager.Instance.DialogOver();
                PlayerTutorialData.FinishedCurrentTutorial();
                Destroy(gameObject);
                break;
            case TutorialShowType.ShowCar:
                this.bgButton.enabled = false;
                UIManager.Instance.TutorialShowCar();
                break;
            case TutorialShowType.ShowCarUpdateInfo:
                this.bgButton.enabled = false;
                UIManager.Instance.TutorialShowCarUpdate();
                break;
            case TutorialShowType.ShowAddDrop:
                this.bgButton.enabled = false;
                UIManager.Instance.TutorialAddDrop();
                break;
            case TutorialShowType.ShowLevelUp:
                this.bgButton.enabled = false;
                UIManager.Instance.TutorialShowLevelUp();
                break;
            case TutorialShowType.JumpLv2:
                // Sets level index 1 and loads its scene directly.
                GlobalData.SelectedLevel = 1;
                SceneManager.MoveToGameScene(Singleton<GameData>.Instance.GetLevelScene(GlobalData.SelectedLevel));
                break;
            case TutorialShowType.ShowStartProp:
                UIManager.Instance.TutorialShowStartProp();
                break;
            case TutorialShowType.ShowBossLine:
                // Boss lines depend on the level and on GetBossLineType, so they differ before the
                // race, after a win and after a loss.
                dialogContent.text = TutorialData.GetBossLine(GlobalData.SelectedLevel, GetBossLineType());
                ActiveAnimation.Play(dialogContent.animation, "Button", AnimationOrTween.Direction.Forward);
                break;
            case TutorialShowType.ShowBigBossLine:
                UIManager.Instance.ShowDialogPeople(CharacterName.Shylock);
                dialogContent.text = TutorialData.GetNextStr();
                ActiveAnimation.Play(dialogContent.animation, "Button", AnimationOrTween.Direction.Forward);
                break;
            case TutorialShowType.ShowNormalLine:
                UIManager.Instance.ChangeDialogPeople(CharacterName.Suger);
                dialogContent.text = TutorialData.GetNextStr();
                ActiveAnimation.Play(dialogContent.animation, "Button", AnimationOrTween.Direction.Forward);
                break;
        }

        if (this.showing) {
            // Text-line steps keep the box open for the next tap; every other step shrinks it and
            // hides the portrait.
            if (type != TutorialShowType.ShowLine && type != TutorialShowType.ShowBossLine && type != TutorialShowType.ShowBigBossLine && type != TutorialShowType.ShowNormalLine) {
                this.BackScale();
                UIManager.Instance.HideDialogPeople();
            }
        }
    }

    public BossLineType GetBossLineType() {
        // Before the race starts the opening line is used; afterwards only rank 1 counts as a win.
        if (!GameManager.Instance.startRacing) {
            return BossLineType.Start;
        }
        if (GlobalData.rank == 1) {
            return BossLineType.Win;
        }
        else {
            return BossLineType.Lose;
        }
    }
}
