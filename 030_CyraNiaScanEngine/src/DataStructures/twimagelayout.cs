/*
 * Places an embedded twFrame first, followed by three 32-bit counters in declaration order.
 */
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twImageLayout
    {
        public twFrame Frame;
        public uint DocumentNumber;
        public uint PageNumber;
        public uint FrameNumber;
    }
}
