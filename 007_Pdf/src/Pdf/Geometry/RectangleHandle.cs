/*
 * Holds a rectangle of four floats in a 16-byte unmanaged buffer tied to a wrapper object. Any
 * constructor copies the value into memory from Marshal.AllocHGlobal through CopyToNative; the
 * value may be passed directly, read from a native pointer or copied from another wrapper. It then
 * keeps the address in handle and, unless told to skip, registers the wrapper under that address
 * in a static concurrent dictionary. Dispose undoes both steps and zeroes handle.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Pdf.Geometry
{
    internal class RectangleHandle : IDisposable
    {
        /// <summary>
        /// Address of this wrapper's 16-byte buffer; zero after disposal, which makes further
        /// Dispose calls return early.
        /// </summary>
        private nint handle;
        /// <summary>
        /// One more than the registry size at construction; with an empty registry the value is 1.
        /// </summary>
        protected int refCount;
        /// <summary>
        /// Shared registry from buffer address to wrapper; entries are removed only by Dispose.
        /// </summary>
        internal static readonly ConcurrentDictionary<nint, RectangleHandle> handleRegistry = new ConcurrentDictionary<nint, RectangleHandle>();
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
        internal static RectangleHandle FromHandle(nint nativeHandle, bool skipRegistration = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RectangleHandle FromRectangleData(RectangleHandle.RectangleData data, bool skipRegistration = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static unsafe void* CopyToNative(RectangleHandle.RectangleData data)
        {
            nint buffer = Marshal.AllocHGlobal(sizeof(RectangleHandle.RectangleData));
            *(RectangleHandle.RectangleData*)buffer = data;
            return (void*)buffer;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RectangleHandle(RectangleHandle.RectangleData data, bool skipRegistration = false)
        {
            unsafe { handle = (nint)CopyToNative(data); }
            refCount = handleRegistry.Count + 1;
            RectangleHandle instance = this;
            // An unregistered instance is flagged disposed immediately, but its buffer stays
            // allocated until Dispose frees it.
            if (skipRegistration) { disposed = true; return; }
            // Ignores whether TryAdd succeeded.
            handleRegistry.TryAdd(GetHandle(), instance);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected unsafe RectangleHandle(void* native, bool skipRegistration = false)
        {
            handle = (nint)CopyToNative(*(RectangleHandle.RectangleData*)native);
            refCount = handleRegistry.Count + 1;
            RectangleHandle instance = this;
            if (skipRegistration) { disposed = true; return; }
            handleRegistry.TryAdd(GetHandle(), instance);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RectangleHandle() : this(new RectangleHandle.RectangleData()) { }
        /// <summary>
        /// ReadData throws ArgumentNullException for null before this body runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RectangleHandle(RectangleHandle other) : this(ReadData(other)) { if (other == null) throw new ArgumentNullException(nameof(other)); }
        private static unsafe RectangleHandle.RectangleData ReadData(RectangleHandle other)
        {
            if (other == null) throw new ArgumentNullException(nameof(other));
            // Reads the four floats from other's buffer, which must not have been freed by
            // Dispose.
            return *(RectangleHandle.RectangleData*)other.GetHandle();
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
        public float Left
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
        public float Top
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
        public float Right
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
        public float Bottom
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
        /// <summary>
        /// The four 4-byte floats are packed back to back with no padding, giving exactly 16 bytes
        /// in left, top, right, bottom order.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        public struct RectangleData
        {
            [FieldOffset(0)]
            internal float LeftEdge;
            [FieldOffset(4)]
            internal float TopEdge;
            [FieldOffset(8)]
            internal float RightEdge;
            [FieldOffset(12)]
            internal float BottomEdge;
            /// <summary>
            /// Cdecl binding that takes destination and source addresses and returns an address.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", EntryPoint = "??0_FS_RECTF_@@QEAA@AEBU0@@Z", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern nint CopyRectangle(nint destination, nint source);
        }
    }
}
