/*
 * Numbers horizontal placement 0 to 2, running from left to centre to right.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum HorizontalRegistration
	{
		LeftJustified = 0,
		Centered = 1,
		RightJustified = 2
	}
}
