/*
 * Names PNG save options, with DEFAULT at 6 and power-of-two values 256 and 512.
 */
namespace CyraNia.Shared.Common
{
  public enum ICPNGImageFlags
  {
    DEFAULT = 6,
    BESTSPEED = 1,
    BESTCOMPRESSION = 9,
    NOCOMPRESSION = 256,
    INTERLACED = 512,
  }
}
