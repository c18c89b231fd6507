/*
 * Names colour blend operations, Add at 0 through AscendingOrder at 4.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICColorBlendType
  {
    Add,
    Subtract,
    Average,
    DescendingOrder,
    AscendingOrder,
  }
}
