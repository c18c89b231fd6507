/*
 * Supported barcode symbologies, numbered upward in declaration order from NONE.
 */
namespace CyraNia.Imaging
{
	public enum ICImageBarcodeType
	{
		NONE,					// 0x00
		EAN13,
		UPCA,
		ILV2OF5,
		CODE39,
		CODE11,
		CODE93,
		EAN8,
		CODABAR,
		CODE128,
		CODE128A,
		CODE128B,
		CODE128C,
		CODE39EXT,
	}
}
