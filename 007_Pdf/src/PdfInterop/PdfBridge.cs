/*
 * Gives managed code a typed surface over a native PDF engine that is loaded from one DLL. The
 * nested NativeMethods struct holds the raw P/Invoke declarations: the engine imports, all using
 * cdecl and passing engine objects as IntPtr, plus a Kernel32 LoadLibrary import that fixes which
 * copy of the DLL gets bound. The outer class offers static methods that swap those IntPtr values
 * for the project's handle types for documents, pages, bitmaps and viewer-preference ranges. It
 * keeps raw IntPtr for form handles, bookmark nodes, some destinations and buffers. Engine objects
 * come from open or create calls that have matching close or destroy calls, and each handle should
 * be released through its partner.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace PdfInterop
{
	/// <summary>
	/// Has no instance state, and every wrapper is static and marked NoInlining. The JIT therefore
	/// keeps each one as its own call frame instead of folding it into the caller, so it shows up
	/// by name in stack traces.
	/// </summary>
	internal class PdfBridge
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ReportText(string text)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ReportError(Pdf.Configuration.LibraryConfigHandle config)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Reset()
		{

		}

		/// <summary>
		/// Takes the same (uint, int) pair as the SetSandBoxPolicy import, so the enable flag is an
		/// int where 0 and nonzero are kept distinct, with no bool conversion.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetFlags(uint policy, int enable)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ValidateCode(int code)
		{
			return 0;
		}

		/// <summary>
		/// Has the same shape as the LoadLibrary import, taking a path and returning a module
		/// handle as IntPtr. In the Win32 convention, IntPtr.Zero is that function's failure value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IntPtr LoadParserLibrary(string path)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Takes the path as a string, while the LoadDocument import needs it as an IntPtr to
		/// native memory. The password pairs with the import's LPStr password parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static cev.PdfDocument2 OpenDocumentFromPath(string path, string password)
		{
			return null;
		}

		/// <summary>
		/// The buffer and size mirror LoadMemDocument, and size is an int byte count. That caps one
		/// in-memory document at int.MaxValue bytes, just under 2 GiB.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static cev.PdfDocument2 OpenDocumentFromMemory(IntPtr buffer, int size, string password)
		{
			return null;
		}

		/// <summary>
		/// FileAccessHandle stands in for the raw pointer that LoadCustomDocument takes as its
		/// access structure.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static cev.PdfDocument2 OpenDocumentFromSource(Pdf.FileAccess.FileAccessHandle fileAccess, string password)
		{
			return null;
		}

		/// <summary>
		/// The ref int lines up with the int* output of GetFileVersion. The int return value and
		/// the version written through the reference are two separate results.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ReadFileVersion(cev.PdfDocument2 document, ref int version)
		{
			return 0;
		}

		/// <summary>
		/// Has the same uint result as the engine's GetLastError import. That is not the Kernel32
		/// function of the same name, which this struct does not import.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static uint ReadLastError()
		{
			return 0U;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ReleaseHandle(IntPtr handle)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static uint GetDocumentPermissions(cev.PdfDocument2 document)
		{
			return 0U;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetSecurityRevision(cev.PdfDocument2 document)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetPageTotal(cev.PdfDocument2 document)
		{
			return 0;
		}

		/// <summary>
		/// NativeBuffer is the page type taken by every wrapper here that takes a page: width,
		/// height, bounding box, both render calls, form overlay, both coordinate conversions and
		/// ClosePageHandle, which is this method's partner.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Native.Buffer.NativeBuffer OpenPage(cev.PdfDocument2 document, int pageIndex)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetPageWidthOf(Native.Buffer.NativeBuffer page)
		{
			return 0.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetPageHeightOf(Native.Buffer.NativeBuffer page)
		{
			return 0.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ApplyPageOptions(Native.Buffer.NativeBuffer page, Pdf.Geometry.RectangleHandle rectangle)
		{
			return 0;
		}

		/// <summary>
		/// Reads a page size from the document and a page index, so no page has to be opened first.
		/// The two ref doubles match the double* outputs of GetPageSizeByIndex.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetPageSizeOf(cev.PdfDocument2 document, int pageIndex, ref double width, ref double height)
		{
			return 0;
		}

		/// <summary>
		/// startX, startY, sizeX and sizeY place the page inside the bitmap, and rotate turns it.
		/// For example, start (0,0) with size 800×600 maps the page onto an 800×600 pixel area. The
		/// same five values go to the conversion methods below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderPageToBitmap(cep.PdfBitmap bitmap, Native.Buffer.NativeBuffer page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags)
		{

		}

		/// <summary>
		/// Uses a matrix and a clip rectangle instead of start, size and rotate, matching
		/// RenderPageBitmapWithMatrix, which receives both as native pointers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderPageWithOptions(cep.PdfBitmap bitmap, Native.Buffer.NativeBuffer page, Native.Matrix.PdfMatrix matrix, Pdf.Geometry.RectangleHandle clipping, int flags)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ClosePageHandle(Native.Buffer.NativeBuffer page)
		{

		}

		/// <summary>
		/// Partner of the three OpenDocument methods; each PdfDocument2 they return should be
		/// closed through it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CloseDocumentHandle(cev.PdfDocument2 document)
		{

		}

		/// <summary>
		/// A point converts correctly between bitmap pixels and page space only when it gets the
		/// same start, size and rotate values that were used to render. For example, device
		/// (400,300) in an 800×600 view maps to the page point drawn at that pixel.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ConvertDeviceToPage(Native.Buffer.NativeBuffer page, int startX, int startY, int sizeX, int sizeY, int rotate, int deviceX, int deviceY, ref double pageX, ref double pageY)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ConvertPageToDevice(Native.Buffer.NativeBuffer page, int startX, int startY, int sizeX, int sizeY, int rotate, double pageX, double pageY, ref int deviceX, ref int deviceY)
		{
			return 0;
		}

		/// <summary>
		/// The alpha int is passed through as a flag. The bitmap returned should be released with
		/// DisposeBitmap.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static cep.PdfBitmap CreateBitmapOf(int width, int height, int alpha)
		{
			return null;
		}

		/// <summary>
		/// Returns the IntPtr form handle that SetHighlightColor, SetHighlightAlpha,
		/// DoDocumentJavaScript, DoDocumentOpen and RenderFormOverlay all take as their first
		/// argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr GetFormHandle(cev.PdfDocument2 document, int version)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Uses the same placement values as RenderPageToBitmap except rotate, plus the target and
		/// format enum types that the FFLDraw import declares.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RenderFormOverlay(IntPtr formHandle, cep.PdfBitmap bitmap, Native.Buffer.NativeBuffer page, int startX, int startY, int sizeX, int sizeY, cel.FormRenderTarget target, cdp.OutputFormat format)
		{

		}

		/// <summary>
		/// The buffer is caller memory and stride is bytes per row. For a 4-byte-per-pixel format,
		/// a 100-pixel-wide row needs a stride of at least 400, so height 50 needs at least 20,000
		/// bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static cep.PdfBitmap CreateBitmapFromBuffer(int width, int height, int format, IntPtr buffer, int stride)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetBitmapFormatOf(cep.PdfBitmap bitmap)
		{
			return 0;
		}

		/// <summary>
		/// The area is given as left, top, width and height, not as right and bottom edges. For
		/// example, left 10 with width 20 covers x from 10 through 29. The color is one packed
		/// uint.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void FillBitmapArea(cep.PdfBitmap bitmap, int left, int top, int width, int height, uint color)
		{

		}

		/// <summary>
		/// Row y starts at buffer + y × stride, using the stride reported by GetBitmapStrideOf
		/// rather than width times bytes per pixel, since rows may be padded. With stride 400, row
		/// 3 starts 1,200 bytes in.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr GetBitmapBufferOf(cep.PdfBitmap bitmap)
		{
			return IntPtr.Zero;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetBitmapWidthOf(cep.PdfBitmap bitmap)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetBitmapHeightOf(cep.PdfBitmap bitmap)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetBitmapStrideOf(cep.PdfBitmap bitmap)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DisposeBitmap(cep.PdfBitmap bitmap)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetDefaultCopies(cev.PdfDocument2 document)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetPrintScalingMode(cev.PdfDocument2 document)
		{
			return 0;
		}

		/// <summary>
		/// Returns NativeFont as the page-range handle that GetPrintRangeCount and
		/// GetPrintRangeItem take, matching the IntPtr from GetPrintPageRange.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Native.Font.NativeFont GetViewerPreferences(cev.PdfDocument2 document)
		{
			return null;
		}

		/// <summary>
		/// Both the count and the item index are ulong, so a loop over items runs a ulong counter
		/// from 0 while it is below the count, without casting.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ulong GetPrintRangeCount(Native.Font.NativeFont range)
		{
			return 0UL;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetPrintRangeItem(Native.Font.NativeFont range, ulong index)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static cek.DuplexMode GetDuplexMode(cev.PdfDocument2 document)
		{
			return default(cek.DuplexMode);
		}

		/// <summary>
		/// The sbyte* buffer is raw memory that the caller must pin or stackalloc for the call, and
		/// length gives its capacity in bytes. The key goes to the import as an LPStr.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static unsafe uint GetViewerNameOf(cev.PdfDocument2 document, string key, sbyte* buffer, uint length)
		{
			return 0U;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static uint GetNamedDestCount(cev.PdfDocument2 document)
		{
			return 0U;
		}

		/// <summary>
		/// Looks a destination up by name, which the import marshals as an LPStr.
		/// GetNamedDestinationAt below works by index instead, with a buffer and a ref length.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static cet.PdfDestination FindNamedDestination(cev.PdfDocument2 document, string name)
		{
			return null;
		}

		/// <summary>
		/// The ref int matches the import's int* length, so the native side can read the caller's
		/// capacity and write a value back in the same slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static cet.PdfDestination GetNamedDestinationAt(cev.PdfDocument2 document, int index, IntPtr buffer, ref int length)
		{
			return null;
		}

		/// <summary>
		/// fieldType and color go with SetFormFieldHighlightColor; the alpha in SetHighlightAlpha
		/// is a byte, 0 to 255.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetHighlightColor(IntPtr formHandle, int fieldType, uint color)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetHighlightAlpha(IntPtr formHandle, byte alpha)
		{

		}

		/// <summary>
		/// Both document actions below take the form handle from GetFormHandle, not the document
		/// itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DoDocumentJavaScript(IntPtr formHandle)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DoDocumentOpen(IntPtr formHandle)
		{

		}

		/// <summary>
		/// Child and sibling lookups both take the document along with the current bookmark
		/// pointer. A node's children are reached by one FirstChild call and then repeated
		/// NextSibling calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr FindBookmarkChild(cev.PdfDocument2 document, IntPtr bookmark)
		{
			return IntPtr.Zero;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr FindBookmarkSibling(cev.PdfDocument2 document, IntPtr bookmark)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// The byte[] is passed to native code as a pointer to its first element for the call's
		/// duration, and length gives its capacity in bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static uint ReadBookmarkTitle(IntPtr bookmark, byte[] buffer, uint length)
		{
			return 0U;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr GetBookmarkActionOf(IntPtr bookmark)
		{
			// Hands the bookmark pointer straight to the native import and returns the raw result
			// unchanged, with no check for IntPtr.Zero.
			return PdfBridge.NativeMethods.GetBookmarkAction(bookmark);
		}

		/// <summary>
		/// The destination pointer returned here is what GetDestinationPageIndex expects, together
		/// with the same document.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr FindBookmarkDestination(cev.PdfDocument2 document, IntPtr bookmark)
		{
			return IntPtr.Zero;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static uint GetDestinationPageIndex(cev.PdfDocument2 document, IntPtr destination)
		{
			return 0U;
		}

		/// <summary>
		/// Creates an instance that holds nothing, since every member here is static.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PdfBridge()
		{

		}

		/// <summary>
		/// A struct with no instance fields, used only as a container for extern declarations.
		/// Members marked public are still reachable only where the internal enclosing class is.
		/// </summary>
		public struct NativeMethods
		{
			/// <summary>
			/// Loads a module by full path before any engine entry point is first used. That way
			/// the "CyraNia.PDFParser.dll" imports below resolve to the copy already in the
			/// process, not to one found by the default search order.
			/// </summary>
			[DllImport("Kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Unicode)]
			internal static extern IntPtr LoadLibrary(string fileName);

			/// <summary>
			/// SuppressUnmanagedCodeSecurity on every engine import removes the per-call stack walk
			/// that .NET Framework does for unmanaged code permission. The unsafe modifier requires
			/// the project to allow unsafe code.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_InitLibrary", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void InitLibrary();

			/// <summary>
			/// The configuration travels as a raw pointer, so whatever it points to must stay valid
			/// for the length of the call.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_InitLibraryWithConfig", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void InitLibraryWithConfig(IntPtr config);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_DestroyLibrary", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void DestroyLibrary();

			/// <summary>
			/// enable is an int, not a bool, so no Win32 BOOL conversion happens.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_SetSandBoxPolicy", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void SetSandBoxPolicy(uint policy, int enable);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_SetPrintMode", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int SetPrintMode(int mode);

			/// <summary>
			/// The path is a raw pointer to a null-terminated string the caller has placed in
			/// native memory. The password is converted to a null-terminated ANSI string, and a
			/// null string becomes a null pointer.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_LoadDocument", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr LoadDocument(IntPtr path, [MarshalAs(UnmanagedType.LPStr)] string password);

			/// <summary>
			/// Returns the form handle used by the highlight, draw and document-action imports. It
			/// is released with ExitFormFillEnvironment.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFDOC_InitFormFillEnvironment", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr InitFormFillEnvironment(IntPtr document, ceu.FormFillInfo formInfo);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFDOC_ExitFormFillEnvironment", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void ExitFormFillEnvironment(IntPtr formHandle);

			/// <summary>
			/// Takes a pointer and a byte count instead of a path, and the same LPStr password
			/// conversion applies.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_LoadMemDocument", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr LoadMemDocument(IntPtr buffer, int size, [MarshalAs(UnmanagedType.LPStr)] string password);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_LoadCustomDocument", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr LoadCustomDocument(IntPtr fileAccess, [MarshalAs(UnmanagedType.LPStr)] string password);

			/// <summary>
			/// The version is written through the pointer, separate from the int returned.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetFileVersion", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetFileVersion(IntPtr document, int* version);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetLastError", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern uint GetLastError();

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetDocPermissions", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern uint GetDocPermissions(IntPtr document);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetSecurityHandlerRevision", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetSecurityHandlerRevision(IntPtr document);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetPageCount", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetPageCount(IntPtr document);

			/// <summary>
			/// The returned page pointer is released with ClosePage, not with CloseDocument.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_LoadPage", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr LoadPage(IntPtr document, int pageIndex);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetPageWidth", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern double GetPageWidth(IntPtr page);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetPageHeight", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern double GetPageHeight(IntPtr page);

			/// <summary>
			/// rectangle points to caller memory that the engine fills in.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetPageBoundingBox", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetPageBoundingBox(IntPtr page, IntPtr rectangle);

			/// <summary>
			/// Writes width and height through two pointers, so the return value stays free for a
			/// status.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetPageSizeByIndex", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetPageSizeByIndex(IntPtr document, int pageIndex, double* width, double* height);

			/// <summary>
			/// The five placement values here are the ones DeviceToPage and PageToDevice must be
			/// given for their results to line up with this render.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_RenderPageBitmap", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);

			/// <summary>
			/// matrix and clipping are pointers to native structures that stay valid for the call.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_RenderPageBitmapWithMatrix", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void RenderPageBitmapWithMatrix(IntPtr bitmap, IntPtr page, IntPtr matrix, IntPtr clipping, int flags);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_ClosePage", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void ClosePage(IntPtr page);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_CloseDocument", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void CloseDocument(IntPtr document);

			/// <summary>
			/// The inverse of PageToDevice: a device pixel goes in as ints and page coordinates
			/// come out as doubles through the pointers.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_DeviceToPage", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int DeviceToPage(IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int deviceX, int deviceY, double* pageX, double* pageY);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_PageToDevice", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int PageToDevice(IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, double pageX, double pageY, int* deviceX, int* deviceY);

			/// <summary>
			/// A bitmap from this call or from CreateBitmapEx is released with DestroyBitmap.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBitmap_Create", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr CreateBitmap(int width, int height, int alpha);

			/// <summary>
			/// The two enum parameters are marshaled as their underlying integers.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_FFLDraw", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void FFLDraw(IntPtr formHandle, IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, cel.FormRenderTarget target, cdp.OutputFormat format);

			/// <summary>
			/// Wraps memory the caller owns, so that buffer must outlive the bitmap.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBitmap_CreateEx", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr CreateBitmapEx(int width, int height, int format, IntPtr buffer, int stride);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBitmap_GetFormat", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetBitmapFormat(IntPtr bitmap);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBitmap_FillRect", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void FillBitmapRect(IntPtr bitmap, int left, int top, int width, int height, uint color);

			/// <summary>
			/// Returns the start of the pixel rows, which are GetBitmapStride bytes apart.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBitmap_GetBuffer", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr GetBitmapBuffer(IntPtr bitmap);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBitmap_GetWidth", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetBitmapWidth(IntPtr bitmap);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBitmap_GetHeight", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetBitmapHeight(IntPtr bitmap);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBitmap_GetStride", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetBitmapStride(IntPtr bitmap);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBitmap_Destroy", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern void DestroyBitmap(IntPtr bitmap);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_VIEWERREF_GetPrintScaling", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetPrintScaling(IntPtr document);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_VIEWERREF_GetNumCopies", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetNumCopies(IntPtr document);

			/// <summary>
			/// Returns a range pointer that is read with the count and element imports below.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_VIEWERREF_GetPrintPageRange", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr GetPrintPageRange(IntPtr document);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_VIEWERREF_GetPrintPageRangeCount", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern ulong GetPrintPageRangeCount(IntPtr pageRange);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_VIEWERREF_GetPrintPageRangeElement", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern int GetPrintPageRangeElement(IntPtr pageRange, ulong index);

			/// <summary>
			/// The enum return is marshaled from the native integer value.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_VIEWERREF_GetDuplex", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern cek.DuplexMode GetDuplex(IntPtr document);

			/// <summary>
			/// key is converted to ANSI, while buffer is raw memory of length bytes.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_VIEWERREF_GetName", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern uint GetViewerName(IntPtr document, [MarshalAs(UnmanagedType.LPStr)] string key, sbyte* buffer, uint length);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_CountNamedDests", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern uint CountNamedDests(IntPtr document);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetNamedDestByName", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr GetNamedDestByName(IntPtr document, [MarshalAs(UnmanagedType.LPStr)] string name);

			/// <summary>
			/// length is passed by pointer so it can carry the buffer capacity in and a value back
			/// out.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_GetNamedDest", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			internal unsafe static extern IntPtr GetNamedDest(IntPtr document, int index, IntPtr buffer, int* length);

			/// <summary>
			/// These form and bookmark imports are public rather than internal and carry no unsafe
			/// pointer parameters.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_SetFormFieldHighlightColor", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern void SetFormFieldHighlightColor(IntPtr formHandle, int fieldType, uint color);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDF_SetFormFieldHighlightAlpha", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern void SetFormFieldHighlightAlpha(IntPtr formHandle, byte alpha);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FORM_DoDocumentJSAction", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern void DoDocumentJSAction(IntPtr formHandle);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FORM_DoDocumentOpenAction", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern void DoDocumentOpenAction(IntPtr formHandle);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBookmark_GetFirstChild", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern IntPtr GetBookmarkFirstChild(IntPtr document, IntPtr bookmark);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBookmark_GetNextSibling", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern IntPtr GetBookmarkNextSibling(IntPtr document, IntPtr bookmark);

			/// <summary>
			/// The byte[] buffer is passed as a pointer to its first element; a null array becomes
			/// a null pointer.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBookmark_GetTitle", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern uint GetBookmarkTitle(IntPtr bookmark, byte[] buffer, uint length);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBookmark_GetAction", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern IntPtr GetBookmarkAction(IntPtr bookmark);

			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFBookmark_GetDest", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern IntPtr GetBookmarkDest(IntPtr document, IntPtr bookmark);

			/// <summary>
			/// Takes a destination pointer together with its document and returns the page index as
			/// a uint.
			/// </summary>
			[DllImport("CyraNia.PDFParser.dll", EntryPoint = "FPDFDest_GetDestPageIndex", CallingConvention = CallingConvention.Cdecl)]
			[SuppressUnmanagedCodeSecurity]
			public static extern uint GetDestPageIndex(IntPtr document, IntPtr destination);
		}
	}
}
