/*
 * Handles a press on a menu button by dispatching on watButton. The ad branches act only when an
 * ad is available. They store the local time in round-trip "O" format under a preference key and
 * disable the button.
 */
using UnityEngine;

public class SocialButtons : MonoBehaviour {
    public enum WatButton {
        Facebook,
        Twitter,
        Vungle
    };
    public WatButton watButton = WatButton.Facebook;
    void OnPress(bool isDown) {
        if(isDown) {
            switch(watButton) {
                case (WatButton.Facebook):
                    Facebook();
                    break;
                case (WatButton.Twitter):
                    Twitter();
                    break;
                case (WatButton.Vungle):
                    VunglePlay();
                    break;
            }
        }
    }

    void Facebook() {
        if(AdColony.IsVideoAvailable(PluginsConfig.adColonyZoneId)) {
            PlayerPrefs.SetString("lastfb", System.DateTime.Now.ToString("O"));
            ADColonyController.instance.ShowAdd("Car x");
            GetComponent<UIButton>().isEnabled = false;
        }
    }

    void Twitter() { }

    void VunglePlay() {
        if(Vungle.isAdvertAvailable()) {
            Debug.Log("Showin Vungle AD");
            // Adds 500 to the "tg" preference before the ad plays.
            PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 500);
            VungleAndroid.playAd(false, string.Empty);
            PlayerPrefs.SetString("lastvid", System.DateTime.Now.ToString("O"));
            GetComponent<UIButton>().isEnabled = false;
        }
    }
}
