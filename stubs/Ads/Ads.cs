// Stand-ins for the ad plug-ins (AdColony, Vungle, Chartboost, Tapjoy): an ad is always available, and each ad
// shown or hidden logs one line. No ad network is reached.
using UnityEngine;

public static class AdColony {
	public static bool IsVideoAvailable(string zoneId) { return true; }
	public static void ShowVideoAd(string zoneId) { Debug.Log("AdColony: video ad shown in zone " + zoneId); }
}

public static class Vungle {
	public static bool isAdvertAvailable() { return true; }
}

public static class VungleAndroid {
	public static void playAd(bool incentivized, string user) { Debug.Log("Vungle: video ad shown"); }
}

public static class Chartboost {
	public static void showInterstitial(string location) { Debug.Log("Chartboost: interstitial shown at " + location); }
}

public static class TapjoyPlugin {
	static bool bannerShown;
	public static void ShowDisplayAd() {
		if (bannerShown) return;
		bannerShown = true;
		Debug.Log("Tapjoy: banner shown");
	}
	public static void HideDisplayAd() {
		if (!bannerShown) return;
		bannerShown = false;
		Debug.Log("Tapjoy: banner hidden");
	}
}

public class TapjoyEvent { }
public class TapjoyEventRequest { }
