/*
 * Four barcode page scopes, numbered 0 to 3 in declaration order.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageBarcodePageType
{
	AllPages,
	SelectedPage,
	PageSelection,
	ImageBarcodeZones
}
