/*
 * Carries the JPEG quality level and TIFF compression that CreateEncoder applies, with a default
 * of quality 85 and ZIP compression used when no options are given.
 */
using System.ComponentModel;

namespace CyraNia.Plugins.XPS.Shared
{
	public enum TiffCompressOption
	{
		Default = 0,
		
		None = 1,
		
		[Description("CCITT3")]
		Ccitt3 = 2,
		
		[Description("CCITT4")]
		Ccitt4 = 3,
		
		[Description("LZW")]
		Lzw = 4,
		
		[Description("RLE")]
		Rle = 5,
		
		[Description("ZIP")]
		Zip = 6,
	}

	public class ImageOptions
	{
		internal readonly int m_Quality;
		internal readonly TiffCompressOption m_TiffCompression;

		internal ImageOptions(int quality, TiffCompressOption tiffCO)
		{
			m_Quality = quality;
			m_TiffCompression = tiffCO;
		}

		internal static readonly ImageOptions s_Default = new ImageOptions(85, TiffCompressOption.Zip);
	}
}
