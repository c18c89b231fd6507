/*
 * Four OCR engine choices, numbered 0 to 3, with OEM_DEFAULT last.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageOCRType
{
	OEM_TESSERACT_ONLY,
	OEM_CUBE_LSTM_ONLY,
	OEM_CUBE_LSTM_COMBINED,
	OEM_DEFAULT
}
