/*
 * Uses four distinct status bits, 0x1 to 0x8, that may be set together in one value.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{
	public enum Transparency
	{
		LightSourcePresentDetect = 0x00000001,
		LightSourcePresent = 0x00000002,
		LightSourceDetectReady = 0x00000004,
		LightSourceReady = 0x00000008
	}
}
