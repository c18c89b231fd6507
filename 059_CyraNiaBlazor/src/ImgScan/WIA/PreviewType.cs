/*
 * Numbers preview kinds, with AdvancedPreview as the zero default.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum PreviewType
	{
		AdvancedPreview = 0x00000000,
		BasicPreview = 0x00000001
	}
}
