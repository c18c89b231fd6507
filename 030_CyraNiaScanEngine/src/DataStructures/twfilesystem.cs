using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    /// <summary>
    /// Fixed-size strings must keep their SizeConst: the driver reads exact byte offsets, and a
    /// longer name is cut to fit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twFileSystem
    {
        /// <summary>
        /// TW_STR255 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string InputName;
        /// <summary>
        /// TW_STR255 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string OutputName;
        /// <summary>
        /// TW_MEMREF 
        /// </summary>
        public System.IntPtr Context;
        /// <summary>
        /// TW_INT32 
        /// </summary>
        public int Recursive;
        /// <summary>
        /// TW_FILESYSTEM 
        /// </summary>
        public FileSystem FileType;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint Size;
        /// <summary>
        /// TW_STR32 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string CreateTimeDate;
        /// <summary>
        /// TW_STR32 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string ModifiedTimeDate;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint FreeSpace;
        /// <summary>
        /// TW_INT32 
        /// </summary>
        public int NewImageSize;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint NumberOfFiles;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint NumberOfSnippets;
        /// <summary>
        /// TW_UINT8[TWON_ARRAY(TW_UINT8)]
        /// </summary> 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public char[] Reserved;

    }	
}
