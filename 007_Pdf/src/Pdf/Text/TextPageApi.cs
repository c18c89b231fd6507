/*
 * Declares native entry points for text extraction, text search and web links, and a set of static
 * managed methods whose parameters follow the same shapes, with native out-pointers turned into
 * ref parameters. Handles flow from one call to the next: OpenPage turns a NativeBuffer into a
 * NativeText, FindStart turns a NativeText into a NativeAnnotation search object, and LoadTextPage
 * turns a NativeText into a NativeStream. Each of these handles is passed to the queries that
 * follow and ends with its own close method. On the native side the same chain runs through plain
 * IntPtr values, so a handle of one kind can be passed where another is expected without any
 * compiler error.
 */
using Native.Buffer;
using Native.Annotation;
using Native.Stream;
using Native.Text;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Pdf.Text
{
    internal class TextPageApi
    {
        /// <summary>
        /// Every entry point below uses the cdecl convention and skips the runtime's per-call stack
        /// walk for unmanaged-code permission. The ones with pointer parameters are declared unsafe
        /// and can be called only from an unsafe context.
        /// </summary>
        public struct TextNatives
        {
            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static IntPtr FPDFText_LoadPage(IntPtr p0);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static void FPDFText_ClosePage(IntPtr p0);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDFText_CountChars(IntPtr p0);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static uint FPDFText_GetUnicode(IntPtr p0, int p1);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static double FPDFText_GetFontSize(IntPtr p0, int p1);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static float FPDFText_GetCharAngle(IntPtr p0, int p1);

            /// <summary>
            /// Mixes two output styles: an IntPtr buffer with an explicit uint length, and an int
            /// pointer for a single value. The managed GetFontInfo keeps that split by taking the
            /// buffer as IntPtr and the flags by ref.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern unsafe static uint FPDFText_GetFontInfo(IntPtr p0, int p1, IntPtr p2, uint p3, int* p4);

            /// <summary>
            /// Four double pointers receive the box edges. The managed GetCharBox names them left,
            /// right, bottom, top in that order, which differs from GetRect.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern unsafe static int FPDFText_GetCharBox(IntPtr p0, int p1, double* p2, double* p3, double* p4, double* p5);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern unsafe static int FPDFText_GetCharOrigin(IntPtr p0, int p1, double* p2, double* p3);

            /// <summary>
            /// Takes a point and two tolerances by value and returns an int. It has no output
            /// pointers, so it needs no unsafe context.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDFText_GetCharIndexAtPos(IntPtr p0, double p1, double p2, double p3, double p4);

            /// <summary>
            /// Output goes to a ushort pointer with no length argument, unlike
            /// FPDFText_GetBoundedText and FPDFLink_GetURL, which each take one. The size of the
            /// caller's buffer is therefore never passed to native code.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern unsafe static int FPDFText_GetText(IntPtr p0, int p1, int p2, ushort* p3);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDFText_CountRects(IntPtr p0, int p1, int p2);

            /// <summary>
            /// Takes a rectangle index, not the start-and-count character range that
            /// FPDFText_CountRects takes.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern unsafe static int FPDFText_GetRect(IntPtr p0, int p1, double* p2, double* p3, double* p4, double* p5);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern unsafe static int FPDFText_GetBoundedText(IntPtr p0, double p1, double p2, double p3, double p4, ushort* p5, int p6);

            /// <summary>
            /// Takes the search text as a ushort pointer with no length, plus uint flags and a
            /// start index, and returns a separate IntPtr search handle. The FindNext, FindPrev,
            /// GetSchResultIndex, GetSchCount and FindClose functions each take only that single
            /// IntPtr.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern unsafe static IntPtr FPDFText_FindStart(IntPtr p0, ushort* p1, uint p2, int p3);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDFText_FindNext(IntPtr p0);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDFText_FindPrev(IntPtr p0);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDFText_GetSchResultIndex(IntPtr p0);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDFText_GetSchCount(IntPtr p0);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static void FPDFText_FindClose(IntPtr p0);

            /// <summary>
            /// The FPDFLink group follows the same pattern as search: LoadWebLinks returns a new
            /// IntPtr, each later link call takes that IntPtr plus link and rectangle indices, and
            /// CloseWebLinks ends it.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static IntPtr FPDFLink_LoadWebLinks(IntPtr p0);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDFLink_CountWebLinks(IntPtr p0);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern unsafe static int FPDFLink_GetURL(IntPtr p0, int p1, ushort* p2, int p3);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDFLink_CountRects(IntPtr p0, int p1);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern unsafe static int FPDFLink_GetRect(IntPtr p0, int p1, int p2, double* p3, double* p4, double* p5, double* p6);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static void FPDFLink_CloseWebLinks(IntPtr p0);
        }

        /// <summary>
        /// Takes the page as a NativeBuffer and yields a NativeText. ClosePage, the per-character
        /// queries, FindStart and LoadTextPage all take that type as their first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NativeText OpenPage(NativeBuffer page)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClosePage(NativeText textPage)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetPageRotation(NativeText textPage)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint GetCharUnicode(NativeText textPage, int index)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetCharFontSize(NativeText textPage, int index)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetCharAngle(NativeText textPage, int index)
        {
            return 0;
        }

        /// <summary>
        /// The buffer stays a raw IntPtr, so the caller allocates it and states its size through
        /// length. Flags is passed by ref, so its value can go both in and out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint GetFontInfo(NativeText textPage, int index, IntPtr buffer, uint length, ref int flags)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetCharBox(NativeText textPage, int index, ref double left, ref double right, ref double bottom, ref double top)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetCharOrigin(NativeText textPage, int index, ref double x, ref double y)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetCharIndexAtPos(NativeText textPage, double x, double y, double xTolerance, double yTolerance)
        {
            return 0;
        }

        /// <summary>
        /// Result is a ref to one ushort. A ref to the first element of a ushort array can be
        /// pinned with fixed to get the ushort pointer the native form expects, but nothing in this
        /// signature carries the array's length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetText(NativeText textPage, int startIndex, int count, ref ushort result)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CountRects(NativeText textPage, int startIndex, int count)
        {
            return 0;
        }

        /// <summary>
        /// The ref order here is left, top, right, bottom, unlike GetCharBox's left, right, bottom,
        /// top. Passing the same four variables to both in the same positions swaps which edges
        /// land where.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetRect(NativeText textPage, int rectIndex, ref double left, ref double top, ref double right, ref double bottom)
        {
            return 0;
        }

        /// <summary>
        /// Unlike GetText, this one carries bufferLength next to the buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetBoundedText(NativeText textPage, double left, double top, double right, double bottom, ref ushort buffer, int bufferLength)
        {
            return 0;
        }

        /// <summary>
        /// Returns the search object as a NativeAnnotation, the same type that FindNext, FindPrev,
        /// GetSchResultIndex, GetSchCount and FindClose take.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NativeAnnotation FindStart(NativeText textPage, ref ushort findWhat, uint flags, int startIndex)
        {
            return null;
        }

        /// <summary>
        /// No position argument is passed to FindNext or FindPrev, so the current match position is
        /// held by the search object between calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int FindNext(NativeAnnotation search)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int FindPrev(NativeAnnotation search)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSchResultIndex(NativeAnnotation search)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSchCount(NativeAnnotation search)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FindClose(NativeAnnotation search)
        {
        }

        /// <summary>
        /// Takes a NativeText and returns a NativeStream, which CountChars, ReadText, GetCharFlags,
        /// GetRectBounds and CloseTextPage take. Their parameter lists line up one for one with
        /// FPDFLink_CountWebLinks, FPDFLink_GetURL, FPDFLink_CountRects, FPDFLink_GetRect and
        /// FPDFLink_CloseWebLinks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NativeStream LoadTextPage(NativeText textPage)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CountChars(NativeStream stream)
        {
            return 0;
        }

        /// <summary>
        /// Same shape as GetBoundedText's output: a ref to the first ushort followed by an explicit
        /// bufferLength, with an int index in front.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ReadText(NativeStream stream, int index, ref ushort buffer, int bufferLength)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetCharFlags(NativeStream stream, int index)
        {
            return 0;
        }

        /// <summary>
        /// Two int indices come before the four bounds, which come back by ref in the same left,
        /// top, right, bottom order as GetRect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetRectBounds(NativeStream stream, int index, int rectIndex, ref double left, ref double top, ref double right, ref double bottom)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseTextPage(NativeStream stream)
        {
        }
    }
}
