/*
 * Shows an AdColony video ad in the zone named by PluginsConfig.adColonyZoneId.
 */
using UnityEngine;

public class ADColonyController : SingletonBehaviour<ADColonyController> {
	public void ShowAdd(string name) {
		AdColony.ShowVideoAd(PluginsConfig.adColonyZoneId);
	}
}
