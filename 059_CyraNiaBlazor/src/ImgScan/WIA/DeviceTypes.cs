/*
 * Numbers device kinds 0 to 3, with 0 for an unspecified type.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum DeviceTypes
	{
		UnspecifiedDeviceType = 0,
		ScannerDeviceType = 1,
		CameraDeviceType = 2,
		VideoDeviceType = 3,
	}
}
