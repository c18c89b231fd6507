/*
 * Names JPEG save options; JPEGQUALITY is 0 and every other member is a single power of two from
 * 4096 to 262144.
 */
namespace CyraNia.Shared.Common
{
  public enum ICJPEGImageFlags
  {
    JPEGQUALITY = 0,
    JPEGPROGRESSIVE = 8192,
    JPEGSUBSAMPLING411 = 4096,
    JPEGSUBSAMPLING420 = 16384,
    JPEGSUBSAMPLING422 = 32768,
    JPEGSUBSAMPLING444 = 65536,
    JPEGOPTIMIZE = 131072,
    JPEGBASELINE = 262144,
  }
}
