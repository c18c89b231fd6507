/*
 * Packed record of plane count, bit depth, image size and color count; it is 10 bytes (2+2+4+2)
 * with no padding.
 */
using System.Runtime.InteropServices;

namespace Bitmap.Info
{
  /// <summary>
  /// BMP structure
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  internal struct BitmapMeta
  {
    public ushort Planes;
    public ushort BitCount;
    public uint ImageSize;
    public ushort ColorCount;
  }
}
