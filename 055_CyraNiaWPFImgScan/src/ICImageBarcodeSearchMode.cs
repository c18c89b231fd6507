/*
 * Four barcode search modes, numbered 0 to 3 in declaration order.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageBarcodeSearchMode
{
	Normal,
	SpeedUp,
	Accuracy,
	TwoPassAccuracy
}
