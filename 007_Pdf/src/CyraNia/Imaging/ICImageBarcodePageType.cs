/*
 * Chooses which pages barcode reading covers, with AllPages as the default.
 */
namespace CyraNia.Imaging
{
	public enum ICImageBarcodePageType
	{
		AllPages,
		SelectedPage,
		PageSelection,
		ImageBarcodeZones
	}
}
