/*
 * Major version, minor version and language as three unsigned 32-bit values, 12 bytes in all with
 * 2-byte packing.
 */
using System.Runtime.InteropServices;

namespace Twain.Versions
{
  /// <summary>
  /// TWAIN structure definition
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 2)]
  internal struct LayoutBlock
  {
    internal uint MajorVersion;
    internal uint MinorVersion;
    internal uint Language;
  }
}
