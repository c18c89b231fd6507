/*
 * Declares the COM view of a WIC format converter, which exposes the bitmap source methods again
 * and adds conversion setup and a capability check.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraNia.Imaging.Plugins.WIC
{
	[Guid("00000301-a8f2-4877-ba0a-fd2b6645fb94")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	internal interface IWICFormatConverter : IWICBitmapSource
	{
		/// <summary>
		/// These redeclarations fill the inherited slots in order, because COM dispatch goes by
		/// vtable position and not by name.
		/// </summary>
		new void GetSize(out int puiWidth, out int puiHeight);

		new Guid GetPixelFormat();

		new void GetResolution(out double pDpiX, out double pDpiY);

		void CopyPalette([In] IWICPalette pIPalette);

		void CopyPixels([In] IntPtr prc, [In] int cbStride, [In] int cbBufferSize, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeParamIndex = 2), In] byte[] pbBuffer);

		/// <summary>
		/// Initialize must run before pixels are read; GUIDs marked LPStruct are passed as pointers
		/// to the native GUID.
		/// </summary>
		void Initialize([In] IWICBitmapSource pISource, [MarshalAs(UnmanagedType.LPStruct), In] Guid dstFormat, [In] BitmapDitherType dither, [In] IWICPalette pIPalette, [In] double alphaThresholdPercent, [In] BitmapPaletteType paletteTranslate);

		bool CanConvert([MarshalAs(UnmanagedType.LPStruct), In] Guid srcPixelFormat, [MarshalAs(UnmanagedType.LPStruct), In] Guid dstPixelFormat);
	}
}
