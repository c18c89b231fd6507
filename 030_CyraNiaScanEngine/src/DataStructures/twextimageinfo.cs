/*
 * Describes extended image info as a 32-bit count followed by one inline 12-byte twInfo, so the
 * marshaled record is 16 bytes whatever NumInfos holds.
 */
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twExtImageInfo
    {
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint NumInfos;
        /// <summary>
        /// TW_INFO[TWON_ARRAY(TW_UINT32)] 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public twInfo[] Info;
    }
}
