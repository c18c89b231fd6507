/*
 * Page rotation choices numbered 0 to 3: None, then 90, 180 and 270.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImagePageRotationType
{
	None,
	Rot90,
	Rot180,
	Rot270
}
