/*
 * Four binarization filter choices, with None as 0 and three dithering methods after it.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageBinarizationFilterType
{
	None,
	FloydSteinbergDithering,
	BayerDithering,
	OrderedDithering
}
