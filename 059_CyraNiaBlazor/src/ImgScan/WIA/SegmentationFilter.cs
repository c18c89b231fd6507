/*
 * Works as an inverted switch: 0 means use the segmentation filter and 1 means do not use it.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum SegmentationFilter
	{
		UseSegmentationFilter = 0x00000000,
		DontUseSegmentationFilter = 0x00000001
	}
}
