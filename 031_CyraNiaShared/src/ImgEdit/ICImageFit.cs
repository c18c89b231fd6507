/*
 * Names image fit modes, None at -1, then BestFit at 0 up to Auto at 6.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageFit
  {
    None = -1,
    BestFit = 0,
    FitToWidth = 1,
    FitToHeight = 2,
    OriginalSize = 3,
    ParentWidth = 4,
    ParentHeight = 5,
    Auto = 6,
  }
}
