/*
 * Names pixel formats whose values equal the first six ICImageBitConversion members, so a numeric
 * cast maps one onto the other.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageBitFormat
  {
    PixelFormat_1Bit = 196865, // 0x00030001
    PixelFormat_4Bit = 197634, // 0x00030302
    PixelFormat_8Bit = 198659, // 0x00030803
    PixelFormat_16Bit = 135173, // 0x00021005
    PixelFormat_24Bit = 137224, // 0x00021808
    PixelFormat_32Bit = 139273, // 0x0002200A
  }
}
