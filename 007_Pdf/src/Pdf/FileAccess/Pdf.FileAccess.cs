/*
 * Mirrors a 24-byte file-access struct in an unmanaged buffer owned by a wrapper object.
 * Construction copies a struct value, read from a caller's pointer or another wrapper or passed in
 * directly, into memory from Marshal.AllocHGlobal. The buffer address is kept in handle and,
 * unless registration is skipped, becomes the key of a static thread-safe registry entry. Dispose
 * must be called to release the buffer: it drops the registry entry, frees the memory and clears
 * handle.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Pdf.FileAccess
{
    internal class FileAccessHandle : IDisposable
    {
        /// <summary>
        /// Owned unmanaged address, used as the registry key; zero means the buffer is already
        /// freed.
        /// </summary>
        private nint handle;
        /// <summary>
        /// Registry count plus one when the instance is built; the first instance in an empty
        /// registry gets 1.
        /// </summary>
        protected int refCount;
        /// <summary>
        /// Static across all instances; an entry lives from construction until Dispose.
        /// </summary>
        internal static readonly ConcurrentDictionary<nint, FileAccessHandle> handleRegistry = new ConcurrentDictionary<nint, FileAccessHandle>();
        protected unsafe void*[] rawPointers;
        protected bool disposed;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public nint GetHandle()
        {
            return handle;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SetHandle(nint value)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FileAccessHandle FromHandle(nint nativeHandle, bool skipRegistration = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FileAccessHandle FromFileAccessData(FileAccessHandle.FileAccessData data, bool skipRegistration = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static unsafe void* CopyToNative(FileAccessHandle.FileAccessData data)
        {
            nint buffer = Marshal.AllocHGlobal(sizeof(FileAccessHandle.FileAccessData));
            *(FileAccessHandle.FileAccessData*)buffer = data;
            return (void*)buffer;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FileAccessHandle(FileAccessHandle.FileAccessData data, bool skipRegistration = false)
        {
            unsafe { handle = (nint)CopyToNative(data); }
            refCount = handleRegistry.Count + 1;
            FileAccessHandle instance = this;
            // With skipRegistration set, disposed becomes true while the buffer is still live, and
            // Dispose releases it later because it checks only handle.
            if (skipRegistration) { disposed = true; return; }
            handleRegistry.TryAdd(GetHandle(), instance);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected unsafe FileAccessHandle(void* native, bool skipRegistration = false)
        {
            // Dereferences native as a FileAccessData and copies all 24 bytes; native itself is
            // neither freed nor kept.
            handle = (nint)CopyToNative(*(FileAccessHandle.FileAccessData*)native);
            refCount = handleRegistry.Count + 1;
            FileAccessHandle instance = this;
            if (skipRegistration) { disposed = true; return; }
            handleRegistry.TryAdd(GetHandle(), instance);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileAccessHandle() : this(new FileAccessHandle.FileAccessData()) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileAccessHandle(FileAccessHandle other) : this(ReadData(other)) { if (other == null) throw new ArgumentNullException(nameof(other)); }
        private static unsafe FileAccessHandle.FileAccessData ReadData(FileAccessHandle other)
        {
            if (other == null) throw new ArgumentNullException(nameof(other));
            // Copies the struct by value from other's buffer, so later changes to either wrapper's
            // buffer do not affect the other.
            return *(FileAccessHandle.FileAccessData*)other.GetHandle();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Dispose(bool disposing)
        {
            if (handle == 0) return;
            handleRegistry.TryRemove(handle, out _);
            Marshal.FreeHGlobal(handle);
            handle = 0;
            disposed = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetFileLength()
        {
            return 0u;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFileLength(uint value)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public nint GetUserParam()
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUserParam(nint value)
        {
        }
        /// <summary>
        /// FileLength is a 4-byte uint at offset 0, followed by four padding bytes. The two
        /// pointer-sized fields then sit 8-aligned at 8 and 16, for 24 bytes in total on a 64-bit
        /// layout.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 24)]
        public struct FileAccessData
        {
            [FieldOffset(0)]
            internal uint FileLength;
            [FieldOffset(8)]
            internal nint GetBlock;
            [FieldOffset(16)]
            internal nint UserParam;
            /// <summary>
            /// Cdecl binding that takes destination and source addresses and returns an address.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", EntryPoint = "??0FPDF_FILEACCESS@@QEAA@AEBU0@@Z", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern nint CopyFileAccess(nint destination, nint source);
        }
    }
}
