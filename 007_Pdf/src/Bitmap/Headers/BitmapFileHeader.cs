/*
 * Mirrors the BMP file header, which is 14 bytes (2+4+2+2+4); Pack = 1 keeps the 32-bit fields
 * unaligned so the offsets match.
 */
using System;
using System.Runtime.InteropServices;

namespace Bitmap.Headers
{
  /// <summary>
  /// BMP structures
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  internal struct BitmapFileHeader
  {
    public ushort Type;
    public uint FileSize;
    public ushort Reserved1;
    public ushort Reserved2;
    public uint DataOffset;
  }
}
