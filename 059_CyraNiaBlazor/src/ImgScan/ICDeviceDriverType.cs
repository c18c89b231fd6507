namespace CyraNia.Blazor.ImgScan;

/// <summary>
/// Twain is 0, making it the default driver type.
/// </summary>
public enum ICDeviceDriverType
{
	Twain,
	WIA,
	DirectShow
}
