/*
 * Barcode types with explicit values: AUTO is 0, and most others are single bits from 2 to 0x8000,
 * but CODE11 is 3 and CODE39EXT is 13.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageBarcodeType
{
	AUTO = 0,
	CODE11 = 3,
	CODE39EXT = 0xD,
	CODABAR = 2,
	CODE39 = 4,
	CODE93 = 8,
	CODE128 = 0x10,
	EAN8 = 0x40,
	EAN13 = 0x80,
	ILV2OF5 = 0x100,
	PDF417 = 0x400,
	QRCODE = 0x800,
	UPCA = 0x4000,
	UPCE = 0x8000
}
