/*
 * Names target bit depths as plain ordinals 0 to 5, smallest first.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageColorConversion
  {
    Convert_1BPP,
    Convert_4BPP,
    Convert_8BPP,
    Convert_16BPP,
    Convert_24BPP,
    Convert_32BPP,
  }
}
