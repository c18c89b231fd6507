using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    /// <summary>
    /// The array fields below are declared as single values while carrying ByValArray sizes, so
    /// their native layout must be checked before this record is passed to a driver.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twJpegCompression
    {
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort ColorSpace;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint SubSampling;
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort NumComponents;
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort RestartFrequency;
        /// <summary>
        /// TW_UINT16[4] 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst =4)]
        public ushort QuantMap;
        /// <summary>
        /// TW_MEMORY[4] 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public twMemory QuantTable;
        /// <summary>
        /// TW_UINT16[4] 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public ushort HuffmanMap;
        /// <summary>
        /// TW_MEMORY[TWON_ARRAY(TW_MEMORY, 2)] 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public twMemory HuffmanDC;
        /// <summary>
        /// TW_MEMORY[TWON_ARRAY(TW_MEMORY, 2)] 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public twMemory HuffmanAC;
    }
}
