/*
 * Wraps a native matrix address in a disposable managed object and describes the matrix's 24-byte
 * native layout. The protected constructor records the raw pointer as handle, the ownership flag b
 * and Kind 1, and GetHandle returns that address. The nested MatrixValue struct pins six floats at
 * fixed byte offsets so native code reads them where it expects. CopyMatrix binds a native routine
 * that takes two addresses and returns one. A static concurrent map keyed by address is created
 * once for the class.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Native.Matrix
{
    internal class PdfMatrix : object, IDisposable
    {
        private nint handle;
        protected int Kind;
        /// <summary>
        /// Keyed by native address, so one address maps to at most one wrapper, and concurrent
        /// threads can add or look up entries.
        /// </summary>
        internal static readonly ConcurrentDictionary<nint, PdfMatrix> Instances;
        static PdfMatrix()
        {
            Instances = new ConcurrentDictionary<nint, PdfMatrix>();
        }
        protected unsafe void*[] Pointers;
        protected bool IsOwned;
        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public nint GetHandle()
        {
            return handle;
        }
        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        protected void SetHandle(nint s)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PdfMatrix FromHandle(nint i, bool b = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PdfMatrix Create(PdfMatrix.MatrixValue a1, bool b = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private unsafe PdfMatrix(PdfMatrix.MatrixValue a1, bool b = false)
        {
            // This private constructor sets nothing besides the five null slots, so an object
            // built here keeps handle zero, Kind 0 and IsOwned false.
            this.Pointers = new void*[5];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected unsafe PdfMatrix(void* pv, bool b = false)
        {
            // Only this constructor gives handle a value and sets Kind to 1, which separates
            // pointer-built objects from those made through the other constructors.
            this.Pointers = new void*[5];
            handle = new IntPtr(pv);
            IsOwned = b;
            Kind = 1;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PdfMatrix()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PdfMatrix(PdfMatrix a)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Dispose(bool disposing)
        {
        }
        public float ScaleX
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
        public float ShearY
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
        public float ShearX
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
        public float ScaleY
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
        public float TranslateX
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
        public float TranslateY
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
        /// Size 24 is six 4-byte floats with no padding. The last field starts at 0x14 = 20 and
        /// ends at 24. Changing Size or any offset shifts the bytes native code reads.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 24)]
        public struct MatrixValue
        {
            /// <summary>
            /// Cdecl means the caller clears the arguments after the call. The library loads on the
            /// first call, so a missing library or entry point throws at that call rather than at
            /// startup. SuppressUnmanagedCodeSecurity skips the per-call security stack walk.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", EntryPoint = "??0_FS_MATRIX_@@QEAA@AEBU0@@Z",
                CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
            internal static extern nint CopyMatrix(nint p0, nint p1);
            /// <summary>
            /// Offsets rise by 4 in declaration order, and because they are explicit, reordering
            /// these declarations does not change the layout.
            /// </summary>
            [FieldOffset(0)] internal float ScaleX;
            [FieldOffset(0x4)] internal float ShearY;
            [FieldOffset(0x8)] internal float ShearX;
            [FieldOffset(0xc)] internal float ScaleY;
            [FieldOffset(0x10)] internal float TranslateX;
            [FieldOffset(0x14)] internal float TranslateY;
        }
    }
}
