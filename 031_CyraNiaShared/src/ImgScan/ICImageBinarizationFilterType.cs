/*
 * Names binarization filters, None at 0 then three dithering methods as 1 to 3.
 */
namespace CyraNia.Shared.ImgScan
{
  public enum ICImageBinarizationFilterType
  {
    None,
    FloydSteinbergDithering,
    BayerDithering,
    OrderedDithering,
  }
}
