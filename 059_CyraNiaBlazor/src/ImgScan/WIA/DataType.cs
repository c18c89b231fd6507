namespace CyraNia.Blazor.ImgScan.WIA
{

	/// <summary>
	/// Values of the WIA_IPA_DATATYPE property: the data type an image is transferred in.
	/// </summary>
	public enum DataType
	{
		Threshold = 0x0,
		Dither = 0x1,
		Grayscale = 0x2,
		Color = 0x3,
		ColorThreshold = 0x4,
		ColorDither = 0x5,
		RawRgb = 0x6,
		RawBgr = 0x7,
		RawYuv = 0x8,
		RawYuvk = 0x9,
		RawCmy = 0xA,
		RawCmyk = 0xB
	}
}
