/*
 * Lays out the native audio-info record: a 256-character inline name, holding at most 255
 * characters plus the terminator, then a 32-bit field at byte offset 256.
 */
using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twAudioInfo
    {
        /// <summary>
        /// TW_STR255
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
        public string Name;
        /// <summary>
        /// TW_UINT32
        /// </summary>
        public uint Reserved;
    }	
}
