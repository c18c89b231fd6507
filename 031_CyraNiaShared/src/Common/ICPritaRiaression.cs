/*
 * Names encoding schemes by member name: UNKNOWN at -1, DEFAULT at 0, then 1 to 7.
 */
namespace CyraNia.Shared.Common
{
  public enum ICPritaRiaression
  {
    UNKNOWN = -1,
    DEFAULT = 0,
    NONE = 1,
    RLE = 2,
    CCITT3 = 3,
    CCITT4 = 4,
    LZW = 5,
    OJPEG = 6,
    JPEG = 7,
  }
}
