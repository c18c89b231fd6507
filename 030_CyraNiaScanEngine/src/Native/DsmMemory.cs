using System;
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// Memory the application shares with the source (capability containers, native images). With
    /// the TWAIN 2 manager it comes from the manager's own functions (DAT_ENTRYPOINT); with the
    /// old manager it is Windows global memory.
    /// </summary>
    public static class DsmMemory
    {
        private const uint GMEM_MOVEABLE_ZEROINIT = 0x0042;

        [UnmanagedFunctionPointer(CallingConvention.Winapi)] private delegate IntPtr MemAllocate(uint size);
        [UnmanagedFunctionPointer(CallingConvention.Winapi)] private delegate void MemFree(IntPtr handle);
        [UnmanagedFunctionPointer(CallingConvention.Winapi)] private delegate IntPtr MemLock(IntPtr handle);
        [UnmanagedFunctionPointer(CallingConvention.Winapi)] private delegate void MemUnlock(IntPtr handle);

        private static MemAllocate s_Allocate;
        private static MemFree s_Free;
        private static MemLock s_Lock;
        private static MemUnlock s_Unlock;

        /// <summary>
        /// Takes the manager's memory functions; null goes back to global memory.
        /// </summary>
        public static void SetEntryPoint(TwainEntryPoint entryPoint)
        {
            if (entryPoint == null || entryPoint.DSM_MemAllocate == IntPtr.Zero)
            {
                s_Allocate = null;
                s_Free = null;
                s_Lock = null;
                s_Unlock = null;
                return;
            }
            s_Allocate = (MemAllocate)Marshal.GetDelegateForFunctionPointer(entryPoint.DSM_MemAllocate, typeof(MemAllocate));
            s_Free = (MemFree)Marshal.GetDelegateForFunctionPointer(entryPoint.DSM_MemFree, typeof(MemFree));
            s_Lock = (MemLock)Marshal.GetDelegateForFunctionPointer(entryPoint.DSM_MemLock, typeof(MemLock));
            s_Unlock = (MemUnlock)Marshal.GetDelegateForFunctionPointer(entryPoint.DSM_MemUnlock, typeof(MemUnlock));
        }

        public static IntPtr Allocate(int size)
        {
            if (s_Allocate != null)
                return s_Allocate((uint)size);
            return NativeMethods.GlobalAlloc(GMEM_MOVEABLE_ZEROINIT, (UIntPtr)(uint)size);
        }

        public static void Free(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return;
            if (s_Free != null)
                s_Free(handle);
            else
                NativeMethods.GlobalFree(handle);
        }

        public static IntPtr Lock(IntPtr handle)
        {
            if (s_Lock != null)
                return s_Lock(handle);
            return NativeMethods.GlobalLock(handle);
        }

        public static void Unlock(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return;
            if (s_Unlock != null)
                s_Unlock(handle);
            else
                NativeMethods.GlobalUnlock(handle);
        }
    }

    /// <summary>
    /// The Windows calls of the engine (kernel32, user32).
    /// </summary>
    internal static class NativeMethods
    {
        internal const int WM_PAINT = 0x000F;

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool FreeLibrary(IntPtr module);

        [DllImport("kernel32.dll", EntryPoint = "RtlZeroMemory")]
        internal static extern void ZeroMemory(IntPtr destination, IntPtr length);

        [DllImport("kernel32.dll")]
        internal static extern IntPtr GlobalAlloc(uint flags, UIntPtr bytes);

        [DllImport("kernel32.dll")]
        internal static extern IntPtr GlobalFree(IntPtr handle);

        [DllImport("kernel32.dll")]
        internal static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll")]
        internal static extern bool GlobalUnlock(IntPtr handle);

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessageWindow(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Posts msg with wParam and lParam to the window's queue. x, y and time stamp belong to
        /// the queued message, which Windows fills in itself when posting.
        /// </summary>
        internal static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam, int x, int y, uint time)
        {
            return PostMessageWindow(hWnd, msg, (IntPtr)wParam, (IntPtr)lParam);
        }
    }

    /// <summary>
    /// user32 calls that read the message being filtered.
    /// </summary>
    internal static class UserNativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern int GetMessagePos();

        [DllImport("user32.dll")]
        internal static extern int GetMessageTime();
    }
}
