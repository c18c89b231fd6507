/*
 * Numbers scan kinds so that FinalScan is 0 and therefore the default value.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum Preview
	{
		FinalScan = 0x00000000,
		PreviewScan = 0x00000001
	}
}
