/*
 * OCR languages numbered in declaration order, so adding new ones at the end keeps existing
 * values.
 */
namespace CyraNia.Imaging
{
	public enum ICImageOCRLanguages
	{
		English,	// Value = 0
		French,
		Italian,
		German,
		Spanish,
		Dutch,
		Portuguese
	}
}
