/*
 * Lays out the native pass-through record; with 2-byte packing on 64-bit, the fields sit at
 * offsets 0, 8, 12, 16, 24 and 28, for 32 bytes in all.
 */
using System;
using System.Runtime.InteropServices;


namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twPassThru
    {
        public IntPtr pCommand;
        public uint   CommandBytes;
        public int Direction;
        public IntPtr pData;
        public uint DataBytes;
        public uint DataBytesXfered;
    }
}
