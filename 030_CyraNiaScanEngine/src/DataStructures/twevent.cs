/*
 * Pairs a native event pointer with a Message value, pointer first, using 2-byte packing.
 */
using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct twEvent
    {
        public System.IntPtr EventPtr;
        public Message Message;
    };
}
