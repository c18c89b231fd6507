/*
 * Uses On as 0 and Off as 1, so default(Lamp) is On.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum Lamp
	{
		On = 0x00000000,
		Off = 1
	}
}
