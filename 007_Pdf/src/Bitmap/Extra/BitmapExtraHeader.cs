/*
 * Packed binary record of two 16-bit and two 32-bit fields, laid out in order with no padding
 * bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Bitmap.Extra
{
  /// <summary>
  /// BMP header
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  internal struct BitmapExtraHeader
  {
    public ushort Reserved;
    public ushort Flags;
    public uint Size;
    public uint Offset;
  }
}
