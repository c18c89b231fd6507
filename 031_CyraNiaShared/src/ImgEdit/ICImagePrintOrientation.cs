/*
 * Names print orientation choices: Automatic at 0 and Normal at 1.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImagePrintOrientation
  {
    Automatic,
    Normal,
  }
}
