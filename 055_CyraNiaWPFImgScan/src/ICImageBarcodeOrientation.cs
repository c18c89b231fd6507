/*
 * Barcode orientations: Auto is -1, and the others are 0, 270, 180 and 90.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageBarcodeOrientation
{
	Auto = -1,
	LeftToRight = 0,
	TopToBottom = 0x10E,
	RightToLeft = 0xB4,
	BottomToTop = 0x5A
}
