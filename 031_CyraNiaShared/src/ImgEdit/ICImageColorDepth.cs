/*
 * Names colour depths as ordinals 0 to 5, unlike the larger codes in ICImageBitFormat.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageColorDepth
  {
    ColorDepth_1BPP,
    ColorDepth_4BPP,
    ColorDepth_8BPP,
    ColorDepth_16BPP,
    ColorDepth_24BPP,
    ColorDepth_32BPP,
  }
}
