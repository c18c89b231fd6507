using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    #region twVersion

    /// <summary>
    /// A class so the same instance can be embedded by reference and filled in by the driver.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public class twVersion
    {
        /// <summary>
        /// TW_INT16 
        /// </summary>
        public short MajorNum;
        /// <summary>
        /// TW_INT16 
        /// </summary>
        public short MinorNum;
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort Language;
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ushort Country;
        /// <summary>
        /// TW_STR32 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string Info;
     }

    #endregion twVersion
}
