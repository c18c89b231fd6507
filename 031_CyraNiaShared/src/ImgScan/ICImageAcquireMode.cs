/*
 * Names acquire modes for new pages, Auto at 0 through Insert at 3.
 */
namespace CyraNia.Shared.ImgScan
{
  public enum ICImageAcquireMode
  {
    Auto,
    Single,
    Append,
    Insert,
  }
}
