/*
 * Names page rotations in quarter-turn steps, None at 0 through Rot270 at 3.
 */
namespace CyraNia.Shared.ImgScan
{
  public enum ICImagePageRotationType
  {
    None,
    Rot90,
    Rot180,
    Rot270,
  }
}
