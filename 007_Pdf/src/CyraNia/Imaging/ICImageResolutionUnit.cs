/*
 * Resolution units start at 1, so a zeroed value matches no member.
 */
namespace CyraNia.Imaging
{
	public enum ICImageResolutionUnit
	{
		NONE = 1,
		INCH = 2,
		CENTIMETER = 3
	}
}
