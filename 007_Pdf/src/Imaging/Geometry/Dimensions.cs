/*
 * Plain pair of integer width and height, with no layout attribute.
 */
namespace Imaging.Geometry
{
  internal struct Dimensions
  {
    public int Width;
    public int Height;
  }
}
