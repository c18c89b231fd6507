/*
 * Uses single bits 128, 256 and 512 and has no member for zero.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{
	public enum MediaType
	{
		Callback = 128,
		MultipageFile = 256,
		MultipageCallback = 512
	}
}
