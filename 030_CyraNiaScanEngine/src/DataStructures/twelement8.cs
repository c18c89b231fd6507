/*
 * Forms a four-byte palette entry of an index and three channel bytes; byte fields leave no
 * padding.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twElement8
    {
        public byte Index;
        public byte Channel1;
        public byte Channel2;
        public byte Channel3;
    }
}
