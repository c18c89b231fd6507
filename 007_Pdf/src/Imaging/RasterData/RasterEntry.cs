/*
 * Groups a descriptor with a byte buffer and a separately stored integer length.
 */
namespace Imaging.RasterData
{
  internal struct RasterEntry
  {
    public bgv.RasterDescriptor Descriptor;
    public int Length;
    public byte[] Data;
  }
}
