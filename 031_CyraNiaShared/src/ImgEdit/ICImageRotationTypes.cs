/*
 * Names rotation and flip actions, None at 0 through Auto at 5.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageRotationTypes
  {
    None,
    Left,
    Right,
    Flip,
    Mirror,
    Auto,
  }
}
