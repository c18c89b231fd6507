/*
 * Names the two drawing shapes: line at 0 and rectangle at 1.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageDrawingType
  {
    DrawLine,
    DrawRectangle,
  }
}
