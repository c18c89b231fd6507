/*
 * Names bit-depth conversion targets, from 1-bit to 32-bit ARGB, each tied to a fixed large
 * integer code.
 */
namespace CyraNia.Blazor.ImgEdit
{
    public enum ICImageBitConversion
    {
        Convert_1Bit = 196865,
        Convert_4Bit = 197634,
        Convert_8Bit = 198659,
        Convert_16Bit = 135173,
        Convert_24Bit = 137224,
        Convert_32Bit = 139273,
        Convert_32BitArgb = 2498570
    }
}
