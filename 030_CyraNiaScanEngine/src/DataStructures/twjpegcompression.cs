using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    /// <summary>
    /// The array fields below expose their first element as a single value; the remaining
    /// elements are held in private fields that follow it, keeping the native array layout.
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
        public ushort QuantMap;
        private ushort QuantMap1, QuantMap2, QuantMap3;
        /// <summary>
        /// TW_MEMORY[4] 
        /// </summary>
        public twMemory QuantTable;
        private twMemory QuantTable1, QuantTable2, QuantTable3;
        /// <summary>
        /// TW_UINT16[4] 
        /// </summary>
        public ushort HuffmanMap;
        private ushort HuffmanMap1, HuffmanMap2, HuffmanMap3;
        /// <summary>
        /// TW_MEMORY[TWON_ARRAY(TW_MEMORY, 2)] 
        /// </summary>
        public twMemory HuffmanDC;
        private twMemory HuffmanDC1;
        /// <summary>
        /// TW_MEMORY[TWON_ARRAY(TW_MEMORY, 2)] 
        /// </summary>
        public twMemory HuffmanAC;
        private twMemory HuffmanAC1;
    }
}
