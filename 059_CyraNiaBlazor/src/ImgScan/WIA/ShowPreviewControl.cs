/*
 * Works as an inverted switch: 0 shows the preview control and 1 hides it.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum ShowPreviewControl
	{
		ShowPreviewControl = 0x00000000,
		DontShowPreviewControl = 0x00000001
	}
}
