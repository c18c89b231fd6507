/*
 * Bit-depth conversion targets with explicit values, so reordering the members doesn't change
 * them.
 */
namespace CyraNia.Imaging
{
	public enum ICImageBitConversion
	{
		Convert_1Bit = 196865,
		Convert_4Bit = 197634,
		Convert_8Bit = 198659,
		Convert_16Bit = 135173,
		Convert_24Bit = 137224,
		Convert_32Bit = 139273
	}
}
