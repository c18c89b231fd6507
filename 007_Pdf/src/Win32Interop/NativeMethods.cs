/*
 * Collects Win32 P/Invoke declarations for GDI device contexts, bitmap objects and DIB sections,
 * user32 window placement and lookup, and kernel32 memory locking and copying, together with the
 * constants and header struct those calls take. Handles obtained through them are not wrapped, so
 * the caller must release each one with the matching call.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Win32Interop
{
    #region Using Directives
    using global::CyraNia.Imaging;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    #endregion
    
    internal class NativeMethods
    {
        #region Constructors 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NativeMethods()
        {
        }
        #endregion

        /// <summary>
        /// Static but not const or readonly, so any code in the assembly can change this value.
        /// </summary>
        internal static int SrcCopy = 13369376;

        internal static uint DibRgbColors = 0u;

        internal static uint BiRgb = 0u;

        /// <summary>
        /// Special insert-after handles that SetWindowPos accepts in its hWndInsertAfter parameter
        /// instead of a real window.
        /// </summary>
        internal static readonly IntPtr HwndTopmost = new IntPtr(-1);

        internal static readonly IntPtr HwndNoTopmost = new IntPtr(-2);

        internal static readonly IntPtr HwndTop = new IntPtr(0);

        internal static readonly IntPtr HwndBottom = new IntPtr(1);
        
        /// <summary>
        /// A GDI object still selected into a device context should first be swapped out with
        /// SelectObject, which returns the previously selected object, before it is deleted here.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr hObject);
        
        /// <summary>
        /// A DC from GetDC must be released with ReleaseDC, while one from CreateCompatibleDC goes
        /// to DeleteDC.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetDC(IntPtr hWnd);
        
        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateCompatibleDC(IntPtr hdc);
        
        [DllImport("Kernel32.dll")]
        internal static extern IntPtr GlobalLock(IntPtr hMem);
        
        /// <summary>
        /// Bound to RtlMoveMemory, which allows overlapping ranges; AsAny with In and Out marshals
        /// the managed destination and copies it back after the call. length is in bytes.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "RtlMoveMemory")]
        internal static extern IntPtr CopyMemory([In, Out, MarshalAs(UnmanagedType.AsAny)] object destination, IntPtr source, int length);
        
        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        
        [DllImport("gdi32.dll")]
        internal static extern int DeleteDC(IntPtr hdc);
        
        [DllImport("gdi32.dll")]
        internal static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);
        
        [DllImport("gdi32.dll")]
        internal static extern int BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop);
        
        
        /// <summary>
        /// On success, bits receives a pointer to the section's pixel memory, which GDI owns and
        /// which is freed only when the returned bitmap is passed to DeleteObject.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateDIBSection(IntPtr hdc, ref BitmapInfoHeader bitmapInfo, uint usage, out IntPtr bits, IntPtr hSection, uint offset);                                  

        [DllImport("user32.dll")]
        internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);   

        /// <summary>
        /// CharSet.Auto selects the Unicode entry point on current Windows; a null className or
        /// windowName matches any.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr FindWindow(string className, string windowName);
        /// <summary>
        /// Has no StructLayout attribute, so it uses the default sequential layout; the eight
        /// Reserved bytes follow the header fields in the memory CreateDIBSection reads.
        /// </summary>
        public struct BitmapInfoHeader
        {
            public uint Size;
            public int Width;
            public int Height;
            public short Planes;
            public short BitCount;
            public uint Compression;
            public uint SizeImage;
            public int XPelsPerMeter;
            public int YPelsPerMeter;
            public uint ClrUsed;
            public uint ClrImportant;
            public byte Reserved1;
            public byte Reserved2;
            public byte Reserved3;
            public byte Reserved4;
            public byte Reserved5; 
            public byte Reserved6; 
            public byte Reserved7; 
            public byte Reserved8;
        }
        
        
        /// <summary>
        /// An ordinary method: the class implements no interface, so it runs only when called by
        /// name, and its body is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }
    }
}
