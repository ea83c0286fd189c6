/// <summary>
/// Holds the AdColony zone id that ADColonyController passes when showing a video.
/// </summary>
public static class PluginsConfig {
	public static string adColonyZoneId = "zone-video";
}
