/*
 * Numbers pixel layout as 0 for PackedPixel and 1 for Planar.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum Planar
	{
		PackedPixel = 0x0,
		Planar = 0x1
	}
}
