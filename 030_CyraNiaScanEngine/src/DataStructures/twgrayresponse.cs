/*
 * Marshals the gray response table as a single inline twElement8, so the record is four bytes.
 */
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twGrayResponse
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public twElement8[] Response;	// array of gray elements
    }
}
