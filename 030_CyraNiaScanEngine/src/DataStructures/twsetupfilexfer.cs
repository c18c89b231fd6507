/*
 * Lays out native file-transfer setup: a 256-character inline file name, with longer names cut to
 * 255 characters on marshaling, then Format at byte 256 and VrefNum after it.
 */
using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twSetupFileXfer
    {
        /// <summary>
        /// TW_STR255
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
        public string FileName;

        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public ImageFileFormat Format;

        /// <summary>
        /// TW_INT16 
        /// </summary>
        public short VrefNum;
    }	
}
