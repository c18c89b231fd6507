/*
 * Has the same names and values, 0 to 3, as DeviceTypes in this namespace.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{
	public enum WiaDeviceType
	{
		UnspecifiedDeviceType = 0,
		ScannerDeviceType = 1,
		CameraDeviceType = 2,
		VideoDeviceType = 3,
	}
}
