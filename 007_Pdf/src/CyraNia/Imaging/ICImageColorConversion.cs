/*
 * Colour depth targets numbered from zero, so their order sets their values.
 */
namespace CyraNia.Imaging
{
	public enum ICImageColorConversion
	{
		Convert_1BPP,
		Convert_4BPP,
		Convert_8BPP,
		Convert_16BPP,
		Convert_24BPP,
		Convert_32BPP
	}
}
