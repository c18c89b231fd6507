/*
 * Two 16-bit fields and an unsigned 32-bit length, with no StructLayout attribute, so default
 * sequential layout applies.
 */
namespace Imaging.Raster
{
  internal struct RasterHeader
  {
    public short Tag;
    public short Kind;
    public uint Length;
  }
}
