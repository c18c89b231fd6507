/*
 * Maps the WIC imaging factory over COM. It is the entry point that creates the decoders,
 * encoders, converters, bitmaps, palettes, streams and metadata writers described by the sibling
 * interfaces. Members are declared in native vtable order, because COM calls go by slot position
 * and not by name, so they must not be reordered, inserted or removed.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraNia.Imaging.Plugins.WIC
{
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("ec5ec8a9-c395-4314-9c77-54d7a935ff70")]
	[ComImport]
	internal interface IWICImagingFactory
	{
		/// <summary>
		/// pguidVendor is passed by reference, so callers must hold it in a Guid variable rather
		/// than pass a value directly.
		/// </summary>
		IWICBitmapDecoder CreateDecoderFromFilename([In] [MarshalAs(UnmanagedType.LPWStr)] string wzFilename, [In] ref Guid pguidVendor, [In] FileAccessMode dwDesiredAccess, [In] MetadataCreationOptions metadataOptions);

		IWICBitmapDecoder CreateDecoderFromStream([In] IStream pIStream, [In] ref Guid pguidVendor, [In] MetadataCreationOptions metadataOptions);

		IWICBitmapDecoder CreateDecoderFromFileHandle([In] IntPtr hFile, [In] ref Guid pguidVendor, [In] MetadataCreationOptions metadataOptions);

		IWICComponentInfo CreateComponentInfo([MarshalAs(UnmanagedType.LPStruct), In] Guid clsidComponent);

		/// <summary>
		/// LPStruct marshals guidContainerFormat as a pointer to the GUID, matching the native
		/// parameter.
		/// </summary>
		IWICBitmapDecoder CreateDecoder([In] [MarshalAs(UnmanagedType.LPStruct)] Guid guidContainerFormat, [In] [Optional] ref Guid pguidVendor);

		IWICBitmapEncoder CreateEncoder([In] [MarshalAs(UnmanagedType.LPStruct)] Guid guidContainerFormat, [In] [Optional] ref Guid pguidVendor);

		IWICPalette CreatePalette();

		IWICFormatConverter CreateFormatConverter();

		IWICBitmapScaler CreateBitmapScaler();

		IWICBitmapClipper CreateBitmapClipper();

		IWICBitmapFlipRotator CreateBitmapFlipRotator();

		IWICStream CreateStream();

		IWICColorContext CreateColorContext();

		IWICColorTransform CreateColorTransformer();

		/// <summary>
		/// Creates a bitmap of the given size and pixel-format GUID; option controls how WIC caches
		/// its pixels.
		/// </summary>
		IWICBitmap CreateBitmap([In] int uiWidth, [In] int uiHeight, [MarshalAs(UnmanagedType.LPStruct), In] Guid pixelFormat, [In] BitmapCacheOption option);

		IWICBitmap CreateBitmapFromSource([In] IWICBitmapSource pIBitmapSource, [In] BitmapCacheOption option);

		IWICBitmap CreateBitmapFromSourceRect([In] IWICBitmapSource pIBitmapSource, [In] int x, [In] int y, [In] int width, [In] int height);

		/// <summary>
		/// SizeParamIndex = 4 makes cbBufferSize the marshalled length of pbBuffer, so the two must
		/// agree. cbStride is bytes per row: for a 32-bit format, 100 pixels wide gives 400, so 50
		/// rows need 20000 bytes.
		/// </summary>
		IWICBitmap CreateBitmapFromMemory([In] int uiWidth, [In] int uiHeight, [MarshalAs(UnmanagedType.LPStruct), In] Guid pixelFormat, [In] int cbStride, [In] int cbBufferSize, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeParamIndex = 4), In] byte[] pbBuffer);

		IWICBitmap CreateBitmapFromHBITMAP([In] IntPtr hBitmap, [In] IntPtr hPalette, [In] BitmapAlphaChannelOption options);

		IWICBitmap CreateBitmapFromHICON([In] IntPtr hIcon);

		IEnumUnknown CreateComponentEnumerator([In] ComponentType componentTypes, [In] ComponentEnumerateOptions options);

		/// <summary>
		/// Fast metadata encoders come from an existing decoder or frame, and their changes are
		/// written through Commit.
		/// </summary>
		IWICFastMetadataEncoder CreateFastMetadataEncoderFromDecoder([In] IWICBitmapDecoder pIDecoder);

		IWICFastMetadataEncoder CreateFastMetadataEncoderFromFrameDecode([In] IWICBitmapFrameDecode pIFrameDecoder);

		IWICMetadataQueryWriter CreateQueryWriter([In] [MarshalAs(UnmanagedType.LPStruct)] Guid guidMetadataFormat, [In] [Optional] ref Guid pguidVendor);

		/// <summary>
		/// Builds a writer that starts from the contents of an existing query reader.
		/// </summary>
		IWICMetadataQueryWriter CreateQueryWriterFromReader([In] IWICMetadataQueryReader pIQueryReader, [In] [Optional] ref Guid pguidVendor);
	}
}
