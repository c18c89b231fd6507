/*
 * Lists EXR save options as distinct power-of-two values from 1 to 64.
 */
namespace CyraNia.Shared.Common
{
  public enum ICEXRImageFlags
  {
    EXRFLOAT = 1,
    EXRNONE = 2,
    EXRZIP = 4,
    EXRPIZ = 8,
    EXRPXR24 = 16,
    EXRB44 = 32,
    EXRLC = 64,
  }
}
