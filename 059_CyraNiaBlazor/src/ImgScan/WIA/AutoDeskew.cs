/*
 * Uses On as 0 and Off as 1, so the default value is On.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum AutoDeskew
	{
		On = 0x00000000,
		Off = 1
	}
}
