/*
 * Chooses which pages OCR covers, with AllPages as the default.
 */
namespace CyraNia.Imaging
{
	public enum ICImageOCRPageType
	{
		AllPages,
		SelectedPage,
		PageSelection,
		ImageZoneOCR
	}
}
