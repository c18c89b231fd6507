/*
 * Declares entry points of a native PDF library so managed code can create documents and pages,
 * add, remove, transform and inspect page objects, edit marks and their parameters, and build
 * paths, images and text. Every member is a static extern bound by DllImport to one native DLL
 * with the Cdecl convention, so no managed logic runs between a caller and the native code. Native
 * objects travel as IntPtr values that one call returns and later calls take as their first
 * argument, so the caller holds all shared state and decides the order of creation, use and
 * release. Results that come back through pointers need unsafe code at the call site.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace PdfInterop2
{
	/// <summary>
	/// A container for the nested declarations with no members of its own; being internal, it keeps
	/// the bindings reachable only from this assembly.
	/// </summary>
	internal class PdfNativeWrappers
	{
		/// <summary>
		/// A struct with no instance fields, so an instance carries no data and the type serves
		/// only to group the static externs. Each member is internal, which keeps it out of other
		/// assemblies even though the struct itself is public.
		/// </summary>
		public struct PdfParserNative
		{
			/// <summary>
			/// The runtime resolves the DLL by file name at the first call of each binding, not
			/// when this type loads, so a missing library or export shows up then as
			/// DllNotFoundException or EntryPointNotFoundException. Cdecl must match the native
			/// export: on 32-bit x86 the caller cleans the stack, and a mismatched convention
			/// corrupts it. SuppressUnmanagedCodeSecurity skips the per-call permission stack walk
			/// under .NET Framework code access security.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDF_CreateNewDocument();

			/// <summary>
			/// The returned IntPtr is an opaque native handle that the garbage collector neither
			/// tracks nor frees. Nothing in these declarations releases it, so its lifetime depends
			/// entirely on explicit native calls made by the caller.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPage_New(IntPtr p0, int p1, double p2, double p3);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFPage_Delete(IntPtr p0, int p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPage_GetRotation(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFPage_SetRotation(IntPtr p0, int p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFPage_InsertObject(IntPtr p0, IntPtr p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPage_RemoveObject(IntPtr p0, IntPtr p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPage_CountObjects(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPage_GetObject(IntPtr p0, int p1);

			/// <summary>
			/// The result arrives as a plain int with no bool marshalling applied, so any
			/// conversion to true or false happens in the caller.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPage_HasTransparency(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPage_GenerateContent(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFPageObj_Destroy(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObj_HasTransparency(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObj_GetType(IntPtr p0);

			/// <summary>
			/// The six doubles are passed by value in declared order. Because all of them share one
			/// type, swapping two arguments still compiles and marshals without error, so the order
			/// at each call site has to match what the native function reads.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFPageObj_Transform(IntPtr p0, double p1, double p2, double p3, double p4, double p5, double p6);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFPage_TransformAnnots(IntPtr p0, double p1, double p2, double p3, double p4, double p5, double p6);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPageObj_NewImageObj(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObj_CountMarks(IntPtr p0);

			/// <summary>
			/// The index here is uint, while FPDFPage_GetObject takes int and
			/// FPDFPageObj_CountMarks returns int, so a loop that uses an int counter needs a cast.
			/// Casting -1 gives 4294967295 rather than a negative number.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPageObj_GetMark(IntPtr p0, uint p1);

			/// <summary>
			/// LPStr marshals the string as a null-terminated ANSI copy in a temporary buffer that
			/// is freed after the call. Characters outside the current ANSI code page are replaced,
			/// and a pointer that the native side keeps past the call would point to freed memory.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPageObj_AddMark(IntPtr p0, [MarshalAs(UnmanagedType.LPStr)] string p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObj_RemoveMark(IntPtr p0, IntPtr p1);

			/// <summary>
			/// The buffer goes as a raw IntPtr together with its capacity as a uint, and the last
			/// argument is the address of a caller-owned uint. A stack local passed as &amp;len
			/// needs no pinning, but a managed array used as the buffer must stay pinned, for
			/// example by fixed, for the whole call.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPageObjMark_GetName(IntPtr p0, IntPtr p1, uint p2, uint* p3);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObjMark_CountParams(IntPtr p0);

			/// <summary>
			/// Like FPDFPageObj_GetMark, this takes its parameter index as uint, while
			/// FPDFPageObjMark_CountParams returns int, so an int loop bound must be cast before
			/// each call.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPageObjMark_GetParamKey(IntPtr p0, uint p1, IntPtr p2, uint p3, uint* p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObjMark_GetParamValueType(IntPtr p0, [MarshalAs(UnmanagedType.LPStr)] string p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPageObjMark_GetParamIntValue(IntPtr p0, [MarshalAs(UnmanagedType.LPStr)] string p1, int* p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPageObjMark_GetParamStringValue(IntPtr p0, [MarshalAs(UnmanagedType.LPStr)] string p1, IntPtr p2, uint p3, uint* p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPageObjMark_GetParamBlobValue(IntPtr p0, [MarshalAs(UnmanagedType.LPStr)] string p1, IntPtr p2, uint p3, uint* p4);

			/// <summary>
			/// Three handles come first, then the key as an ANSI string and the value as a 4-byte
			/// int. The marshaller cannot tell the three IntPtr arguments apart, so passing them in
			/// the wrong order is not caught here.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObjMark_SetIntParam(IntPtr p0, IntPtr p1, IntPtr p2, [MarshalAs(UnmanagedType.LPStr)] string p3, int p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObjMark_SetStringParam(IntPtr p0, IntPtr p1, IntPtr p2, [MarshalAs(UnmanagedType.LPStr)] string p3, [MarshalAs(UnmanagedType.LPStr)] string p4);

			/// <summary>
			/// The blob goes as a raw IntPtr with its length as uint. The caller supplies and pins
			/// or allocates that memory and keeps it valid for the duration of the call.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObjMark_SetBlobParam(IntPtr p0, IntPtr p1, IntPtr p2, [MarshalAs(UnmanagedType.LPStr)] string p3, IntPtr p4, uint p5);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObjMark_RemoveParam(IntPtr p0, IntPtr p1, [MarshalAs(UnmanagedType.LPStr)] string p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFImageObj_LoadJpegFile(IntPtr p0, int p1, IntPtr p2, IntPtr p3);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFImageObj_LoadJpegFileInline(IntPtr p0, int p1, IntPtr p2, IntPtr p3);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFImageObj_SetMatrix(IntPtr p0, double p1, double p2, double p3, double p4, double p5, double p6);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFImageObj_SetBitmap(IntPtr p0, int p1, IntPtr p2, IntPtr p3);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFImageObj_GetBitmap(IntPtr p0);

			/// <summary>
			/// The return type is uint, not int, so a comparison against a negative value never
			/// matches. The caller supplies the destination buffer as an IntPtr along with its
			/// size.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern uint FPDFImageObj_GetImageDataDecoded(IntPtr p0, IntPtr p1, uint p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern uint FPDFImageObj_GetImageDataRaw(IntPtr p0, IntPtr p1, uint p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFImageObj_GetImageFilterCount(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern uint FPDFImageObj_GetImageFilter(IntPtr p0, int p1, IntPtr p2, uint p3);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFImageObj_GetImageMetadata(IntPtr p0, IntPtr p1, IntPtr p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPageObj_CreateNewPath(float p0, float p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPageObj_CreateNewRect(float p0, float p1, float p2, float p3);

			/// <summary>
			/// Four float pointers receive results. Passing the addresses of four locals, as in
			/// float a, b, c, d; FPDFPageObj_GetBounds(obj, &amp;a, &amp;b, &amp;c, &amp;d), fills
			/// them without pinning because locals live on the stack.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPageObj_GetBounds(IntPtr p0, float* p1, float* p2, float* p3, float* p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFPageObj_SetBlendMode(IntPtr p0, [MarshalAs(UnmanagedType.LPStr)] string p1);

			/// <summary>
			/// The four color components go as separate 32-bit unsigned values. The declaration
			/// sets no range on them, so a value such as 300 reaches the native side unchanged.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_SetStrokeColor(IntPtr p0, uint p1, uint p2, uint p3, uint p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObj_SetStrokeColor(IntPtr p0, uint p1, uint p2, uint p3, uint p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPath_GetStrokeColor(IntPtr p0, uint* p1, uint* p2, uint* p3, uint* p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPageObj_GetStrokeColor(IntPtr p0, uint* p1, uint* p2, uint* p3, uint* p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_SetStrokeWidth(IntPtr p0, float p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObj_SetStrokeWidth(IntPtr p0, float p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPageObj_GetStrokeWidth(IntPtr p0, float* p1);

			/// <summary>
			/// Unlike FPDFPageObj_SetLineJoin, which returns int, this form returns nothing, so
			/// callers have no result to check.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFPath_SetLineJoin(IntPtr p0, int p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObj_SetLineJoin(IntPtr p0, int p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFPath_SetLineCap(IntPtr p0, int p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObj_SetLineCap(IntPtr p0, int p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_SetFillColor(IntPtr p0, uint p1, uint p2, uint p3, uint p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPageObj_SetFillColor(IntPtr p0, uint p1, uint p2, uint p3, uint p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPath_GetFillColor(IntPtr p0, uint* p1, uint* p2, uint* p3, uint* p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPageObj_GetFillColor(IntPtr p0, uint* p1, uint* p2, uint* p3, uint* p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_CountSegments(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPath_GetPathSegment(IntPtr p0, int p1);

			/// <summary>
			/// Both results come back through float pointers, so the call needs an unsafe context
			/// and caller-owned storage such as two locals passed as &amp;x and &amp;y.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPathSegment_GetPoint(IntPtr p0, float* p1, float* p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPathSegment_GetType(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPathSegment_GetClose(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_MoveTo(IntPtr p0, float p1, float p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_LineTo(IntPtr p0, float p1, float p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_BezierTo(IntPtr p0, float p1, float p2, float p3, float p4, float p5, float p6);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_Close(IntPtr p0);

			/// <summary>
			/// Both modes are passed as raw ints with no enum type, so the managed side does not
			/// check the values.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_SetDrawMode(IntPtr p0, int p1, int p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPath_GetDrawMode(IntPtr p0, int* p1, int* p2);

			/// <summary>
			/// Six double pointers receive the values, so the caller provides six distinct 8-byte
			/// locations. Reusing the same address for two outputs leaves only the later write.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFPath_GetMatrix(IntPtr p0, double* p1, double* p2, double* p3, double* p4, double* p5, double* p6);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFPath_SetMatrix(IntPtr p0, double p1, double p2, double p3, double p4, double p5, double p6);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPageObj_NewTextObj(IntPtr p0, [MarshalAs(UnmanagedType.LPStr)] string p1, float p2);

			/// <summary>
			/// Takes UTF-16 code units through a ushort pointer. A C# string already stores its
			/// chars as UTF-16, so fixed (char* c = text) cast to ushort* passes the characters
			/// without conversion, and the pinned string data is followed by a null character.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFText_SetText(IntPtr p0, ushort* p1);

			/// <summary>
			/// Pass the font bytes pinned with fixed (byte* p = data) and pass data.Length as the
			/// uint, so a 48,000-byte array goes as 48000u. The pin lasts only for the fixed block,
			/// so a pointer kept after it could see the array moved by the garbage collector.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe IntPtr FPDFText_LoadFont(IntPtr p0, byte* p1, uint p2, int p3, int p4);

			/// <summary>
			/// The font name goes as an ANSI string copy, and the returned IntPtr is a native
			/// handle that the garbage collector does not track.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFText_LoadStandardFont(IntPtr p0, [MarshalAs(UnmanagedType.LPStr)] string p1);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFText_SetFillColor(IntPtr p0, uint p1, uint p2, uint p3, uint p4);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFText_GetMatrix(IntPtr p0, double* p1, double* p2, double* p3, double* p4, double* p5, double* p6);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern double FPDFTextObj_GetFontSize(IntPtr p0);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern void FPDFFont_Close(IntPtr p0);

			/// <summary>
			/// Takes two handles and a float size. Both IntPtr arguments have the same managed
			/// type, so the compiler cannot catch a document handle and a font handle passed in
			/// swapped positions.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFPageObj_CreateTextObj(IntPtr p0, IntPtr p1, float p2);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFText_GetTextRenderMode(IntPtr p0);

			/// <summary>
			/// The caller passes a buffer and its capacity as uint, and receives a uint. The result
			/// is never negative, so it cannot signal failure with a negative value.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern uint FPDFTextObj_GetFontName(IntPtr p0, IntPtr p1, uint p2);

			/// <summary>
			/// Two handles precede the buffer pointer and its uint capacity. All three pointers are
			/// IntPtr, so their order rests entirely on the call site.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern uint FPDFTextObj_GetText(IntPtr p0, IntPtr p1, IntPtr p2, uint p3);

			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern int FPDFFormObj_CountObjects(IntPtr p0);

			/// <summary>
			/// The index is uint, while FPDFFormObj_CountObjects returns int. Iterating from 0 to
			/// the count therefore needs a cast at each call, for example (uint)i.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr FPDFFormObj_GetObject(IntPtr p0, uint p1);

			/// <summary>
			/// This has the same six double-pointer shape as FPDFPath_GetMatrix and
			/// FPDFText_GetMatrix, so one set of six locals can be reused across all three calls,
			/// provided the values are read before the next call overwrites them.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal static extern unsafe int FPDFFormObj_GetMatrix(IntPtr p0, double* p1, double* p2, double* p3, double* p4, double* p5, double* p6);
		}
	}
}
