/*
 * Has only one member, Mirrored, with value 1, and zero has no name.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum Mirror
	{
		Mirrored = 0x00000001,
	}
}
