/*
 * Marshals the RGB response table as one inline twElement8, four bytes in all.
 */
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twRgbResponse
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public twElement8[] Response;	// array of rgb elements
    }
}
