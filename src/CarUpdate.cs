/*
 * Shows and performs the upgrade of one stat of one car. Show reads the car and stat from
 * GlobalData, ShowItemInfo fills the cost labels from GameData and PlayerData, and LevelUp spends
 * gold plus two kinds of drop items before raising the level. Three cost slots line up by index
 * across needNum, itemIcon and Items: slot 0 is gold, slot 1 is drop 7, and slot 2 is the drop
 * numbered carName + 1. The slot handlers store the chosen slot in idx and set the hint label, and
 * Find then uses idx to show a toast, open TurnTableWin or jump to the level that yields the item.
 * Level 10 is treated as the cap.
 */
using UnityEngine;

public class CarUpdate : WindowBase {
    public UILabel title;
    public UILabel[] needNum;
    public UISprite[] itemIcon;
    public UIButton bt;

    /// <summary>
    /// Selected cost slot (0, 1 or 2). CoinOnclick, Drop7Onclick and SpecDropOnclick write it, and
    /// Find reads it.
    /// </summary>
    private int idx;
    public Transform select;
    public UILabel levelUpText;
    public Transform[] Items;
    public UISprite selectedSprite;
    public UILabel findPlaceLable;
    public UILabel currentScore;
    public UILabel addScore;
    public UILabel maxValue;

    private CarName carName;
    private CarUpadeteType type;

    /// <summary>
    /// Indexed by the integer value of CarUpadeteType, so the enum order must match this list; a
    /// value above 4 would throw.
    /// </summary>
    private string[] typeStr = new string[] {
        "ACCELERATION", "SPEED", "HANDLING", "N2O", "WEIGHT"
    };

    public override void Hide() {
        gameObject.SetActiveRecursively(false);
    }

    public override void Show() {
        gameObject.SetActiveRecursively(true);

        // Both values must be read before ShowItemInfo, which uses them for every lookup.
        type = GlobalData.carUpdateType;
        carName = GlobalData.carName;

        ShowItemInfo();
        // Resets the selection marker to the gold slot each time the window opens.
        CoinOnclick();

        TweenScale scale = this.GetComponentInChildren<TweenScale>();
        if (scale) {
            scale.ResetToBeginning();
            scale.PlayForward();
        }
    }

    private void ShowItemInfo() {
        this.title.text = this.typeStr[(int)this.type];

        int level = PlayerData.GetCarLv(this.carName, this.type);
        // At level 10 or above, the costs are hidden, the button is disabled and only maxValue is
        // shown; below it, every label is refreshed.
        if (level >= 10) {
            needNum[0].enabled = false;
            needNum[1].enabled = false;
            needNum[2].enabled = false;
            bt.isEnabled = false;
            levelUpText.color = Color.gray;
            currentScore.enabled = addScore.enabled = false;
            maxValue.enabled = true;
        }
        else {
            bt.isEnabled = true;
            levelUpText.color = Color.white;
            maxValue.enabled = false;
            currentScore.enabled = addScore.enabled = true;

                needNum[0].enabled = true;
                needNum[1].enabled = true;
                needNum[2].enabled = true;
                // Gold cost turns red when PlayerData.Coin is below it; the other two slots show
                // owned/required, e.g. 3/5, and turn red on the same rule.
                needNum[0].text = Singleton<GameData>.Instance.GetCarItemGold(carName, type, level).ToString();
                if (IsEnoughMoney(level)) needNum[0].color = Color.white;
                else needNum[0].color = Color.red;

            
                needNum[1].text = PlayerData.GetDropNum(7).ToString() + "/" + Singleton<GameData>.Instance.GetCarCommonProp(carName, level).ToString();

                if (IsEnoughComProp(level)) needNum[1].color = Color.white;
                else needNum[1].color = Color.red;

            
                needNum[2].text = PlayerData.GetDropNum((int)carName + 1).ToString() + "/" + Singleton<GameData>.Instance.GetCarProp(carName, level).ToString();
                if (IsEnoughSpecProp(level)) needNum[2].color = Color.white;
                else needNum[2].color = Color.red;

                // Only the car-specific icon is set here; the sprites of slots 0 and 1 are not
                // changed.
                itemIcon[2].spriteName = GameData.GetDropSpriteName((int)carName + 1);
            
            // Both values go through GetItemData, so addScore is the shown gain of the next level,
            // e.g. current 80 and next 85 gives +5.
            int current = GetItemData(level);
            int next = GetItemData(level + 1);

            currentScore.text = current.ToString();
            addScore.text = "+" +(next - current).ToString();
        }

    }

    /// <summary>
    /// Writes both drop counts to exactly what the current level needs, so both item checks just
    /// pass, then redraws; gold is left unchanged.
    /// </summary>
    public void SetFull() {
        int level = PlayerData.GetCarLv(carName, type);

        PlayerData.SetDropNum((int)carName + 1, Singleton<GameData>.Instance.GetCarProp(carName, level));

        PlayerData.SetDropNum(7, Singleton<GameData>.Instance.GetCarCommonProp(carName, level));

        ShowItemInfo();
    }

    public override void OnEscape() {
        UIManager.Instance.ClosePopup1();
    }

    public void Close() {
        UIManager.Instance.ClosePopup1();
    }

    public void Find() {
        switch (this.idx) {
            case 0:
                YAdsController.ShowToast("功能暂未开发");
                break;
            case 1:
                // dropData is indexed by drop id minus one (drop 7 at index 6, drop carName + 1 at
                // index carName), and dropout minus one is the zero-based level index that
                // SelectedLevel takes.
                int drop7Level = Singleton<GameData>.Instance.dropData[6].dropout - 1;
                // A locked level cannot be entered, so the TurnTableWin popup opens instead and
                // SelectedLevel stays unchanged.
                if (PlayerData.IsLevelLocked(drop7Level)) {
                    UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
                    return;
                }

                GlobalData.SelectedLevel = drop7Level;
                UIManager.Instance.JumpToNextWin(WindowName.LevelInfoWin);
                break;
            case 2:
                int specDropLevel = Singleton<GameData>.Instance.dropData[(int)carName].dropout - 1;
                if (PlayerData.IsLevelLocked(specDropLevel)) {
                    UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
                    return;
                }
                GlobalData.SelectedLevel = specDropLevel;
                UIManager.Instance.JumpToNextWin(WindowName.LevelInfoWin);
                break;
        }
    }

    /// <summary>
    /// Same resource checks as LevelUp plus car ownership and the level cap; returns true only when
    /// all of them pass.
    /// </summary>
    public bool CanUpdateItem() {
        if (PlayerData.HasBuyCar(carName) == false) {
            return false;
        }
        int level = PlayerData.GetCarLv(carName, type);

        if (level >= 10)
            return false;

        if (!IsEnoughMoney(level))
            return false;

        if (!IsEnoughComProp(level))
            return false;

        if (!IsEnoughSpecProp(level))
            return false;

        return true;
    }

    private bool IsEnoughMoney(int lv) {
        // Each check compares the cost for level lv with what the player holds; an equal count is
        // enough.
        return Singleton<GameData>.Instance.GetCarItemGold(carName, type, lv) <= PlayerData.Coin;
    }

    private bool IsEnoughComProp(int lv) {
        return Singleton<GameData>.Instance.GetCarCommonProp(carName, lv) <= PlayerData.GetDropNum(7);
    }

    private bool IsEnoughSpecProp(int lv) {
        return Singleton<GameData>.Instance.GetCarProp(carName, lv) <= PlayerData.GetDropNum((int)carName + 1);
    }

    public void LevelUp() {
        //-----------Get cost and lv--------
        int level = PlayerData.GetCarLv(carName, type);
        // All checks run before anything is spent, so a failed check leaves coins and drops
        // untouched; lacking gold gives a toast, and lacking either item opens PopupWin with
        // LackCarItem.
        if (!this.IsEnoughMoney(level)) {
            YAdsController.ShowToast("金币数量不足");
            return;
        }

        if (!this.IsEnoughComProp(level)) {
            PopupWin.contentType = PopWinContent.LackCarItem;
            UIManager.Instance.ShowPopup1(WindowName.PopupWin);
            return;
        }

        if (!this.IsEnoughSpecProp(level)) {
            PopupWin.contentType = PopWinContent.LackCarItem;
            UIManager.Instance.ShowPopup1(WindowName.PopupWin);
            return;
        }

        // UseCoin reports failure through its return value; returning here keeps both drop items,
        // which are taken only after the gold is spent.
        if (!PlayerData.UseCoin(Singleton<GameData>.Instance.GetCarItemGold(carName, type, level))) {
            return;
        }

        //扣除通用部件
        PlayerData.AddDrop(7, -Singleton<GameData>.Instance.GetCarCommonProp(carName, level));

        //---------扣除物品-------
        PlayerData.AddDrop((int)carName + 1, -Singleton<GameData>.Instance.GetCarProp(carName, level));

        //----------升级-----------
        PlayerData.AddCarLv(carName, type);
        // Redraws with the new level, so the labels switch to the next costs or to the max state
        // at 10.
        this.ShowItemInfo();
        AudioManager.Instance.PlayLevelUp(0.2f);
        // The analytics call receives the level from before the upgrade.
        FlurryManager.CarUpdate((int)carName + 1, type.ToString(), level);
    }

    public void TurnTable() {
        UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
    }

    public void CoinOnclick() {
        idx = 0;
        this.select.transform.position = Items[0].position;
        this.selectedSprite.spriteName = this.itemIcon[0].spriteName;
        this.findPlaceLable.text = "shop";
    }

    public void Drop7Onclick() {
        this.idx = 1;
        this.select.transform.position = Items[1].position;
        this.selectedSprite.spriteName = this.itemIcon[1].spriteName;
        int level = Singleton<GameData>.Instance.dropData[6].dropout - 1;
        // Turns a zero-based level index into chapter and stage at six stages per chapter, e.g.
        // index 13 gives chapter 3, stage 2, shown as 3-2.
        int chap = level / 6 + 1;
        int lv = level % 6 + 1;

        // A locked source level shows an empty hint instead of a stage number.
        if (PlayerData.IsLevelLocked(level)) {
            this.findPlaceLable.text = string.Empty;
            return;
        }
        this.findPlaceLable.text = "关卡\n" + chap + "-" + lv;
    }

    public void SpecDropOnclick() {
        idx = 2;
        this.select.transform.position = Items[2].position;
        this.selectedSprite.spriteName = this.itemIcon[2].spriteName;
        int level = Singleton<GameData>.Instance.dropData[(int)carName].dropout - 1;
        int chap = level / 6 + 1;
        int lv = level % 6 + 1;

        if (PlayerData.IsLevelLocked(level)) {
            this.findPlaceLable.text = string.Empty;
            return;
        }
        this.findPlaceLable.text = "关卡\n" + chap + "-" + lv;
    }

    /// <summary>
    /// Converts the raw stat for level lv into a display score; InverseLerp clamps to 0..1 and the
    /// int cast truncates.
    /// </summary>
    private int GetItemData(int lv) {
        float value = Singleton<GameData>.Instance.GetCarLvData(this.carName, this.type, lv);
        float result = 0;
        switch (this.type) {
            case CarUpadeteType.Acceleration:
                // Lower raw acceleration scores higher: raw 0.6 on the 0..3 range gives (1 - 0.2)
                // * 100 = 80.
                result = (1 - Mathf.InverseLerp(0f, 3f, value)) * 100;
                break;
            case CarUpadeteType.MaxSpeed:
                // Max speed is only scaled, not clamped: raw 120 shows 180.
                result = value * 1.5f;
                break;
            case CarUpadeteType.Handling:
                // Handling uses the same inverted mapping on 0..1.5, e.g. raw 0.3 gives 80.
                result = (1 - Mathf.InverseLerp(0f, 1.5f, value)) * 100;
                break;
            case CarUpadeteType.N2o:
                // N2O maps 100..200 directly onto 0..100, e.g. raw 150 gives 50; weight does the
                // same with 0..5.
                result = Mathf.InverseLerp(100, 200, value) * 100;
                break;
            case CarUpadeteType.Weight:
                result = (Mathf.InverseLerp(0, 5, value)) * 100;
                break;
            default:
                break;
        }

        return (int)result;
    }
}
