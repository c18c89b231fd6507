/*
 * Names resolutions whose values equal the number in each name, with NONE as -1.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageDPISize
  {
    NONE = -1,
    DPI_72 = 72,
    DPI_96 = 96,
    DPI_100 = 100,
    DPI_150 = 150,
    DPI_200 = 200,
    DPI_300 = 300,
    DPI_600 = 600,
    DPI_1200 = 1200,
  }
}
