/*
 * Shows a seconds countdown and a timed info message on two labels.
 */
using UnityEngine;

public class GameMessageShow : MonoBehaviour {
    public UILabel gameInfoLabel;
    
    public UILabel gameTimeLabel;
    
    public void ShowKnockOutTime(int seconds) {
        this.gameTimeLabel.enabled = true;
        // Pads to two digits: 5 shows 05, while 125 stays 125.
        this.gameTimeLabel.text = string.Format("{0:00}", seconds);
    }

    public void HideKnockOutTime() {
        this.gameTimeLabel.enabled = false;
    }

    public void ShowGameInfo(string str, float time = 3f) {
        this.gameInfoLabel.enabled = true;
        this.gameInfoLabel.text = str;

        // A time of zero or less leaves the message up until HideGameInfo is called.
        if (time > 0) {
            this.Invoke("HideGameInfo", time);
        }
    }

    public void HideGameInfo() {
        this.gameInfoLabel.enabled = false;
    }
}
