/*
 * Wraps a native pointer and, for image objects, a 28-byte metadata record laid out byte for byte
 * for native interop. A static concurrent map from native pointer to wrapper instance is built
 * once in the static constructor, after Bootstrapper.Initialize, and is shared by every instance
 * and subclass. Wrappers come from a raw pointer through FromHandle or from a metadata value
 * through FromImageMetadata, each with a disposable flag that defaults to false, and GetHandle
 * hands back the stored pointer.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Pdf.Handles
{
    using Bootstrap2;

    internal class NativeHandle : IDisposable
    {
        /// <summary>
        /// Explicit layout fixes each field at a byte offset: seven 4-byte fields at 0, 4, 8, 12,
        /// 16, 20 and 24 fill exactly the declared Size of 28, so inserting, reordering or resizing
        /// a field shifts what native code reads.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 28)]
        public struct ImageMetadata
        {
            /// <summary>
            /// Width of the source image
            /// </summary>
            [FieldOffset(0)]
            internal uint width;

            /// <summary>
            /// Height of the source image
            /// </summary>
            [FieldOffset(4)]
            internal uint height;

            /// <summary>
            /// The horizontal pixel density of the source image in pixels per inch
            /// </summary>
            [FieldOffset(8)]
            internal float horizontal_dpi;

            /// <summary>
            /// The vertical pixel density of the source image in pixels per inch
            /// </summary>
            [FieldOffset(12)]
            internal float vertical_dpi;

            /// <summary>
            /// Bits per pixel (bpp)
            /// </summary>
            [FieldOffset(16)]
            internal uint bits_per_pixel;

            /// <summary>
            /// Signed Int32, unlike the uint fields before it, so a native value above int.MaxValue
            /// reads back as negative.
            /// </summary>
            [FieldOffset(20)]
            internal Int32 colors_used;

            [FieldOffset(24)]
            internal Int32 unused_image_obj_type;

            /// <summary>
            /// The exported symbol comes from EntryPoint, not from the method name. Both arguments
            /// and the result are plain IntPtr, so no struct marshaling happens and the pointed-to
            /// memory must stay valid for the whole call.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", EntryPoint = "??0FPDF_IMAGEOBJ_METADATA@@QEAA@AEBU0@@Z", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static IntPtr CopyImageMetadata(IntPtr p0, IntPtr p1);
        }

        private IntPtr pdf_;
        protected int state_;
        /// <summary>
        /// Static and readonly, so one map serves every NativeHandle and subclass and can be
        /// assigned only in the static constructor.
        /// </summary>
        internal static readonly ConcurrentDictionary<IntPtr, NativeHandle> instances_;
        protected unsafe void*[] handleBuff;
        protected bool IsOwner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IntPtr GetHandle()
        {
            return pdf_;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SetHandle(IntPtr handle)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeHandle FromHandle(IntPtr pdf, bool disposable = false)
        {
            return null;
        }

        /// <summary>
        /// ImageMetadata is a struct, so each call copies the caller's full 28-byte value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeHandle FromImageMetadata(ImageMetadata contents, bool disposable = false)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static unsafe void* get_buff(ImageMetadata contents)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private NativeHandle(ImageMetadata contents, bool disposable = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected unsafe NativeHandle(void* buffer, bool disposable = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NativeHandle()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NativeHandle(NativeHandle other)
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

        public uint Width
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

        public uint Height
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
        public float GetAngle()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAngle(float value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetScale()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetScale(float value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetFlags()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFlags(uint value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetIndex()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIndex(int value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCount()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCount(int value)
        {
        }

        /// <summary>
        /// Runs once, before any static member is used or any instance is created. If
        /// Bootstrapper.Initialize throws, instances_ is never assigned and every later use of
        /// NativeHandle raises TypeInitializationException.
        /// </summary>
        static NativeHandle()
        {
            Bootstrapper.Initialize();
            instances_ = new ConcurrentDictionary<IntPtr, NativeHandle>();
        }
    }
}
