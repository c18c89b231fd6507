/*
 * COM view of a WIC palette, which is filled in one way (predefined, custom colors, from a bitmap,
 * or copied) and then queried.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraNia.Imaging.Plugins.WIC
{
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("00000040-a8f2-4877-ba0a-fd2b6645fb94")]
	[ComImport]
	internal interface IWICPalette
	{
		void InitializePredefined([In] BitmapPaletteType ePaletteType, [In] bool fAddTransparentColor);

		/// <summary>
		/// SizeParamIndex = 1 ties the marshalled array length to cCount, so cCount must not exceed
		/// pColors.Length.
		/// </summary>
		void InitializeCustom([In] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U4, SizeParamIndex = 1)] int[] pColors, [In] int cCount);

		void InitializeFromBitmap([In] IWICBitmapSource pISurface, [In] int cCount, [In] bool fAddTransparentColor);

		void InitializeFromPalette([In] IWICPalette pIPalette);

		/// <summary>
		/// This hides object.GetType, so a call through the interface reaches the COM method.
		/// </summary>
		BitmapPaletteType GetType();

		int GetColorCount();

		/// <summary>
		/// The caller allocates pColors with cCount entries, for example from GetColorCount;
		/// pcActualColors reports how many were written.
		/// </summary>
		void GetColors([In] int cCount, [Out] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U4, SizeParamIndex = 0)] int[] pColors, out int pcActualColors);

		bool IsBlackWhite();

		bool IsGrayscale();

		bool HasAlpha();
	}
}
