using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    /// <summary>
    /// Item holds the value itself when it fits, otherwise a handle to the data, depending on
    /// ItemType and NumItems.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twInfo
    {
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort InfoID;
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort ItemType;
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort NumItems;
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort CondCode;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint Item;
    }
}
