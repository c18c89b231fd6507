/*
 * Numbers film scan modes 0 to 2, so ColorSlide is the zero default.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum FilmScanMode
	{
		ColorSlide = 0x00000000,
		ColorNegative = 0x00000001,
		BwNegative = 0x00000002
	}
}
