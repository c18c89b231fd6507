/*
 * TWAIN record holding a name marshaled inline as a fixed 256-character buffer, then a file format
 * and short flags, with 2-byte packing.
 */
using System;
using System.Runtime.InteropServices;

namespace Twain.Files
{
  /// <summary>
  /// TWAIN structure definition
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 2)]
  internal struct ParentBlock
  {
    /// <summary>
    /// ByValTStr keeps one slot for the terminator when marshaling, so names longer than 255
    /// characters are cut off.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    internal string Name;
    internal CyraNia.Shared.ImgScan.Twain.ICAP_IMAGEFILEFORMAT Format;
    internal short Flags;
  }
}
