/*
 * Numbers vertical placement 0 to 2, running from top to centre to bottom.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum VerticalRegistration
	{
		TopJustified = 0,
		Centered = 1,
		BottomJustified = 2
	}
}
