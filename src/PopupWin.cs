using UnityEngine;

/// <summary>
/// Tells the player why something could not be done; contentType is set before it opens.
/// </summary>
public class PopupWin : WindowBase {
    public static PopWinContent contentType;
    public UILabel content;

    // Indexed by PopWinContent.
    private string[] contentStr = new string[] {
        "Not enough coins", "Not enough gems", "Not enough energy", "No gift to open",
        "Not enough car parts", "Coins are cooling down", "Rate the game"
    };

    public override void Show() {
        gameObject.SetActiveRecursively(true);
        content.text = contentStr[(int)contentType];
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
