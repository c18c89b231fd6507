/*
 * Barcode reading directions with explicit values that don't follow declaration order; Auto is -1.
 */
namespace CyraNia.Imaging
{
	public enum ICImageBarcodeOrientation 
	{
		Auto = -1,
		LeftToRight = 0,
		TopToBottom = 3,
		RightToLeft = 2,
		BottomToTop = 1	
	}
}
