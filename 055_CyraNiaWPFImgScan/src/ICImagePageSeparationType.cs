/*
 * Four page separation kinds, numbered 0 to 3, with None as 0.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImagePageSeparationType
{
	None,
	BlankPage,
	Barcode,
	PageCount
}
