/*
 * Names image save formats with sparse fixed codes and DEFAULT at -2, so a value cannot serve as
 * an index.
 */
namespace CyraNia.Shared.Common
{
  public enum ICImageOutputFormat
  {
    DEFAULT = -2,
    BMP = 0,
    ICO = 1,
    JPEG = 2,
    JNG = 3,
    PBM = 7,
    PGM = 11,
    PNG = 13,
    PPM = 14,
    TARGA = 17,
    TIFF = 18,
    WBMP = 19,
    XPM = 23,
    GIF = 25,
    J2K = 30,
    PFM = 32,
    WEBP = 35,
    JXR = 36,
    PDF = 40,
  }
}
