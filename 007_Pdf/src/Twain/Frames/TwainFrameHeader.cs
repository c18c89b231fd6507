/*
 * Packs a TWMF flag set, a count and a context pointer with 2-byte alignment, with the flags
 * marshaled as a 4-byte unsigned integer.
 */
using System;
using System.Runtime.InteropServices;

namespace Twain.Frames
{
  /// <summary>
  /// TWAIN structure definition
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 2)]
  internal struct TwainFrameHeader
  {
    [MarshalAs(UnmanagedType.U4)]
    internal CyraNia.Shared.ImgScan.Twain.TWMF Flags;
    internal uint Count;
    internal IntPtr Context;
  }
}
