/*
 * OCR character sets, with Alfanumeric as the default zero value.
 */
namespace CyraNia.Imaging
{
	public enum ICImageOCRType
	{
		Alfanumeric,
		Numeric
	}
}
