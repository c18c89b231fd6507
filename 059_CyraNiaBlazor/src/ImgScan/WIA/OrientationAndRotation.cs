/*
 * Numbers quarter-turn orientation 0 to 3, with Portrait as the zero default.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum OrientationAndRotation
	{
		Portrait = 0x0,
		Lanscape = 0x1,
		Rot180 = 0x2,
		Rot270 = 0x3
	}
}
