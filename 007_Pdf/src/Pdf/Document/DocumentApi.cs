/*
 * Declares three native document functions and pairs each with a static managed method whose
 * parameters follow the same order and types, with PdfDocument2 in place of each IntPtr argument.
 * The native declarations sit in the nested DocumentNatives struct. Every managed method is marked
 * NoInlining, so the JIT keeps each one as its own call frame.
 */
using cev;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Pdf.Document
{
    internal class DocumentApi
    {
        public struct DocumentNatives
        {
            /// <summary>
            /// The page-range string is marshaled as a null-terminated ANSI char pointer, matching
            /// the managed pageRange argument of ImportPages.
            /// </summary>
            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDF_ImportPages(IntPtr p0, IntPtr p1, [MarshalAs(UnmanagedType.LPStr)] string p2, int p3);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static IntPtr FPDF_ImportNPagesToOne(IntPtr p0, float p1, float p2, uint p3, uint p4);

            [DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity()]
            internal extern static int FPDF_CopyViewerPreferences(IntPtr p0, IntPtr p1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ImportPages(PdfDocument2 destination, PdfDocument2 source, string pageRange, int index)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PdfDocument2 ImportNPagesToOne(PdfDocument2 source, float outputWidth, float outputHeight, uint pagesOnX, uint pagesOnY)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CopyViewerPreferences(PdfDocument2 destination, PdfDocument2 source)
        {
            return 0;
        }
    }
}
