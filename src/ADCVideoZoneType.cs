/// <summary>
/// Video zone kinds: none, an interstitial zone, or a V4VC zone.
/// </summary>
public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC,
}
