using UnityEngine;

/// <summary>
/// Shows the banner and the interstitials, unless remove ads is bought.
/// </summary>
public class PluginControler : SingletonBehaviour<PluginControler> {
	void Start() {
		if (!UnibillScript.removeAdsBuyed())
			TapjoyPlugin.ShowDisplayAd();
	}

	public void showInterstiral() {
		if (!UnibillScript.removeAdsBuyed())
			Chartboost.showInterstitial("Game Over");
	}

	public void showOnStartAds() {
		if (!UnibillScript.removeAdsBuyed())
			Chartboost.showInterstitial("Startup");
	}

	public void removeBanner() {
		TapjoyPlugin.HideDisplayAd();
	}
}
