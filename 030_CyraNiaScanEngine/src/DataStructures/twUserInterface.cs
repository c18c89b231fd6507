/*
 * Holds the native user-interface request as a class of two 16-bit flags and a window handle. With
 * 2-byte packing, hParent lands at offset 4, so the record is 8 bytes on 32-bit and 12 bytes on
 * 64-bit.
 */
using System;
using System.Runtime.InteropServices;
using CyraNia.ScanEngine.DllImports;

namespace CyraNia.ScanEngine.DataStructures
{
    #region twUserInterface

    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public class twUserInterface
    {
        /// <summary>
        /// TW_BOOL 
        /// </summary>
        public ushort ShowUI;
        /// <summary>
        /// TW_BOOL 
        /// </summary>
        public ushort ModalUI;
        /// <summary>
        /// TW_HANDLE 
        /// </summary>
        public IntPtr hParent;
    }

    #endregion twUserInterface
}
