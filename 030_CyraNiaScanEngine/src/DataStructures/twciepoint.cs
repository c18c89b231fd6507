/*
 * Lays out three twFix32 coordinates back to back, in the order X, Y, Z.
 */
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    /// <summary>
    /// TW_CIEPOINT 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twCiePoint
    {
        public twFix32 X;
        public twFix32 Y;
        public twFix32 Z;
    }
}
