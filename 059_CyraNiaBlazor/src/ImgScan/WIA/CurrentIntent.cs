using System;

namespace CyraNia.Blazor.ImgScan.WIA
{
    [Flags]
	public enum CurrentIntent
	{
		None = 0x00000000,   // (no preference)

		ImageTypeColor = 0x00000001,   // Color
		ImageTypeGrayscale = 0x00000002,   // Grayscale
		ImageTypeText = 0x00000004,   // Text
		/// <summary>
		/// intent &amp; ImageTypeMask keeps the image type. (ImageTypeText | MaximizeQuality) is
		/// 0x20004, and &amp; 0xF gives 4.
		/// </summary>
		ImageTypeMask = 0x0000000F,   // Mask of Image Types

		MinimizeSize = 0x00010000,
		MaximizeQuality = 0x00020000,
		BestPreview = 0x00040000,

		/// <summary>
		/// intent &amp; SizeMask keeps the quality bits. 0x20004 &amp; 0xF0000 gives 0x20000.
		/// </summary>
		SizeMask = 0x000F0000,   // Mask of Scan Qualities
	}
}
