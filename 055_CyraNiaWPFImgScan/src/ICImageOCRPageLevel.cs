/*
 * OCR result levels from block (0) down to symbol (4), with 5 for unsupported.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageOCRPageLevel
{
	RIL_BLOCK = 0,
	RIL_PARA = 1,
	RIL_TEXTLINE = 2,
	RIL_WORD = 3,
	RIL_SYMBOL = 4,
	RIL_NOTSUPPORTED = 5
}
