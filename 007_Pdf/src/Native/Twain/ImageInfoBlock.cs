/*
 * Pairs a handle with a TWAIN MSG value; Pack = 2 caps field alignment at two bytes, so the layout
 * can differ from default interop packing.
 */
using System;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;

namespace Native.Twain
{
  /// <summary>
  /// Composite window message
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 2)]
  internal struct ImageInfoBlock
  {
    internal IntPtr Handle;
    internal CyraNia.Shared.ImgScan.Twain.MSG Message;
  }
}
