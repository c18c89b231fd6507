/*
 * Declares P/Invoke entry points for Win32 global-memory handles and debugger output. A handle
 * from GlobalAlloc must be locked with GlobalLock to get a usable pointer, unlocked with
 * GlobalUnlock, and released with GlobalFree, which returns IntPtr.Zero on success.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DllImports
{
    public class kernel32
    {
        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalAlloc(int flags, int size);

        [DllImport("kernel32.dll", ExactSpelling = true)]		
        public static extern bool GlobalUnlock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalLock(IntPtr handle);
        
        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalFree(IntPtr handle);
        
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern void OutputDebugString(string outstr);
    }
}
