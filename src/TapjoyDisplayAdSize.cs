/// <summary>
/// Display ad sizes, each with its pixel dimensions as a Description attribute.
/// </summary>
public enum TapjoyDisplayAdSize
{
	[System.ComponentModel.Description("320x50")]
	SIZE_320X50 = 0,
	[System.ComponentModel.Description("640x100")]
	SIZE_640X100 = 1,
	[System.ComponentModel.Description("768x90")]
	SIZE_768X90 = 2
}
