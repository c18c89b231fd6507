/*
 * Lays out eight twFix32 values in fixed order; sequential layout follows source order, so
 * reordering the fields changes the native layout.
 */
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twDecodeFunction
    {
        public twFix32 StartIn;
        public twFix32 BreakIn;
        public twFix32 EndIn;
        public twFix32 StartOut;
        public twFix32 BreakOut;
        public twFix32 EndOut;
        public twFix32 Gamma;
        public twFix32 SampleCount;
    }
}
