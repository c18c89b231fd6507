namespace CyraNia.Shared.ImgEdit
{
  /// <summary>
  /// The values match ICImageBitFormat, so a member can be cast between the two enums.
  /// Convert_32BitArgb has no counterpart there.
  /// </summary>
  public enum ICImageBitConversion
  {
    Convert_1Bit = 196865, // 0x00030001
    Convert_4Bit = 197634, // 0x00030302
    Convert_8Bit = 198659, // 0x00030803
    Convert_16Bit = 135173, // 0x00021005
    Convert_24Bit = 137224, // 0x00021808
    Convert_32Bit = 139273, // 0x0002200A
    Convert_32BitArgb = 2498570, // 0x0026200A
  }
}
