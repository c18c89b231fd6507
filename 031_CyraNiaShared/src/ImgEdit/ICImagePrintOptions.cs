/*
 * Names print sizing; ActualSize is 0 and FitToPage is 2, with nothing at 1.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImagePrintOptions
  {
    ActualSize,
    FitToPage = 2,
  }
}
