using UnityEngine;

/// <summary>
/// Shows what the player has just got; the static arrays are filled before it opens.
/// </summary>
public class GetObjectWin : WindowBase {
    public static string[] getSpriteName;
    public static int[] getSpriteNum;

    public UISprite[] icons;
    public UILabel[] nums;

    public override void Show() {
        gameObject.SetActiveRecursively(true);
        for (int i = 0; i < icons.Length; i++) {
            bool got = i < getSpriteName.Length;
            icons[i].enabled = nums[i].enabled = got;
            if (got) {
                icons[i].spriteName = getSpriteName[i];
                nums[i].text = "x" + getSpriteNum[i];
            }
        }
    }

    public override void Hide() {
        gameObject.SetActiveRecursively(false);
    }

    public override void OnEscape() {
        Close();
    }

    public void Close() {
        UIManager.Instance.ClosePopup(this);
    }
}
