/*
 * Names the two morphology operations, dilation at 0 and erosion at 1.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICMorphologyType
  {
    Dilation,
    Erosion,
  }
}
