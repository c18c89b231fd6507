using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    /// <summary>
    /// The driver reports the size range it accepts; any memory buffer allocated for a transfer
    /// must lie between MinBufSize and MaxBufSize.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twSetupMemXfer
    {
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint MinBufSize;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint MaxBufSize;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint Preferred;
    }
}
