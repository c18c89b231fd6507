/*
 * Lays out the native 8-bit palette record: two 16-bit fields, then 256 four-byte twElement8
 * entries stored inline, giving 4 + 256 × 4 = 1028 bytes. All 256 slots are marshaled whatever
 * NumColors holds.
 */
using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twPalette8
    {
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort NumColors;
        /// <summary>
        /// TW_PA 
        /// </summary>
        public ushort PaletteType;
        /// <summary>
        /// TW_ELEMENT8[TWON_ARRAY(TW_ELEMENT8)] 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public twElement8[] Colors;
    }
}
