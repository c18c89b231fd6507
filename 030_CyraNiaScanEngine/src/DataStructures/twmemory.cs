using System;
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    /// <summary>
    /// Flags tells who owns TheMem and whether it is a pointer or a handle; Length is its size in
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twMemory
    {
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint Flags;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint Length;
        /// <summary>
        /// TW_MEMREF 
        /// </summary>
        public IntPtr TheMem;

    }
}
