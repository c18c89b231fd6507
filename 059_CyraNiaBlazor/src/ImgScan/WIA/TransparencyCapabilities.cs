/*
 * Uses two capability bits, 1 and 2, one for each kind of frame support.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{
	public enum TransparencyCapabilities
	{
		DynamicFrameSupport = 0x00000001,
		StaticFrameSupport = 0x00000002,
	}
}
