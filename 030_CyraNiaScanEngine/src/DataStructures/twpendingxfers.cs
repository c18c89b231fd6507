/*
 * Holds the pending-transfer count as a class; 2-byte packing puts EOJ at offset 2, right after
 * Count, so the record is 6 bytes.
 */
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public class twPendingXfers
    {
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort Count;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint EOJ;
    }
}
