/*
 * Keeps a 32-byte configuration struct in an unmanaged buffer that the wrapper object owns. Each
 * constructor gets a struct value in one of three ways: passed in directly, read through a native
 * pointer, or read from another wrapper's buffer. It then copies that value into a fresh buffer
 * through CopyToNative, stores the address in handle, and, unless skipRegistration is set, records
 * the instance in a static concurrent dictionary keyed by that address. Dispose removes the
 * dictionary entry, frees the buffer and zeroes handle, so a wrapper must not be used after
 * disposal.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Pdf.Configuration
{
    internal class LibraryConfigHandle : IDisposable
    {
        /// <summary>
        /// Address of the unmanaged buffer this instance owns and its key in handleRegistry; zero
        /// once Dispose has freed the buffer.
        /// </summary>
        private nint handle;
        /// <summary>
        /// Set at construction to the registry size plus one, read before this instance is added;
        /// with three entries registered, a new instance gets 4.
        /// </summary>
        protected int refCount;
        /// <summary>
        /// Shared by every instance on every thread. Constructors add entries and Dispose removes
        /// them, so an undisposed registered wrapper stays reachable from here.
        /// </summary>
        internal static readonly ConcurrentDictionary<nint, LibraryConfigHandle> handleRegistry = new ConcurrentDictionary<nint, LibraryConfigHandle>();
        protected unsafe void*[] rawPointers;
        /// <summary>
        /// Set by Dispose, and also at construction when skipRegistration is true.
        /// </summary>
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
        internal static LibraryConfigHandle FromHandle(nint nativeHandle, bool skipRegistration = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static LibraryConfigHandle FromLibraryConfig(LibraryConfigHandle.LibraryConfigData data, bool skipRegistration = false)
        {
            return null;
        }
        /// <summary>
        /// Allocates sizeof(LibraryConfigData) bytes, which is 32 because of the explicit Size, and
        /// writes the value with a blittable pointer store. The caller owns the buffer and must
        /// release it with Marshal.FreeHGlobal. AllocHGlobal throws OutOfMemoryException if it
        /// cannot allocate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static unsafe void* CopyToNative(LibraryConfigHandle.LibraryConfigData data)
        {
            nint buffer = Marshal.AllocHGlobal(sizeof(LibraryConfigHandle.LibraryConfigData));
            *(LibraryConfigHandle.LibraryConfigData*)buffer = data;
            return (void*)buffer;
        }
        /// <summary>
        /// The buffer is allocated before the registry check, so even an unregistered instance owns
        /// memory that Dispose will free.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LibraryConfigHandle(LibraryConfigHandle.LibraryConfigData data, bool skipRegistration = false)
        {
            unsafe { handle = (nint)CopyToNative(data); }
            refCount = handleRegistry.Count + 1;
            LibraryConfigHandle instance = this;
            // Skipped instances never enter the registry; disposed is set, but handle stays
            // nonzero, so Dispose still frees their buffer.
            if (skipRegistration) { disposed = true; return; }
            // The result of TryAdd is ignored; if the key already existed, the earlier entry would
            // stay and this instance would not be recorded.
            handleRegistry.TryAdd(GetHandle(), instance);
        }
        /// <summary>
        /// Copies 32 bytes from native into a new buffer; the caller keeps ownership of native,
        /// which must point to at least that many readable bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected unsafe LibraryConfigHandle(void* native, bool skipRegistration = false)
        {
            handle = (nint)CopyToNative(*(LibraryConfigHandle.LibraryConfigData*)native);
            refCount = handleRegistry.Count + 1;
            LibraryConfigHandle instance = this;
            if (skipRegistration) { disposed = true; return; }
            handleRegistry.TryAdd(GetHandle(), instance);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LibraryConfigHandle() : this(new LibraryConfigHandle.LibraryConfigData()) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LibraryConfigHandle(LibraryConfigHandle other) : this(ReadData(other)) { if (other == null) throw new ArgumentNullException(nameof(other)); }
        /// <summary>
        /// Reads the struct out of other's buffer by value. other must not be disposed, because its
        /// handle is zero afterwards.
        /// </summary>
        private static unsafe LibraryConfigHandle.LibraryConfigData ReadData(LibraryConfigHandle other)
        {
            if (other == null) throw new ArgumentNullException(nameof(other));
            return *(LibraryConfigHandle.LibraryConfigData*)other.GetHandle();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Ignores disposing. The handle check makes repeated calls harmless, and removing the
        /// registry entry before freeing keeps the dictionary from mapping a freed address.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Dispose(bool disposing)
        {
            if (handle == 0) return;
            handleRegistry.TryRemove(handle, out _);
            Marshal.FreeHGlobal(handle);
            handle = 0;
            disposed = true;
        }
        public int Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public nint GetConfigPointer()
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConfigPointer(nint value)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetFlags()
        {
            return 0u;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFlags(uint value)
        {
        }
        /// <summary>
        /// Version takes bytes 0-3 and bytes 4-7 are padding, so the pointer-sized fields at 8 and
        /// 16 are 8-aligned. The uint at 24 is followed by four padding bytes up to 32. These
        /// offsets assume 8-byte pointers.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32)]
        public struct LibraryConfigData
        {
            [FieldOffset(0)]
            internal int Version;
            [FieldOffset(8)]
            internal nint UserFontPaths;
            [FieldOffset(16)]
            internal nint Isolate;
            [FieldOffset(24)]
            internal uint V8EmbedderSlot;
            /// <summary>
            /// Cdecl P/Invoke binding whose two arguments and return value are raw addresses;
            /// SuppressUnmanagedCodeSecurity skips the per-call security stack walk on .NET
            /// Framework.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", EntryPoint = "??0FPDF_LIBRARY_CONFIG_@@QEAA@AEBU0@@Z", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern nint CopyConfig(nint destination, nint source);
        }
    }
}
