namespace CyraNia.Blazor.ImgScan.WIA
{

	/// <summary>
	/// Values of the WIA_IPA_COMPRESSION property.
	/// </summary>
	public enum Compression
	{
		None = 0x0,
		BiRle4 = 0x1,
		BiRle8 = 0x2,
		G3 = 0x3,
		G4 = 0x4,
		Jpeg = 0x5,
		Jbig = 0x6,
		Jpeg2k = 0x7,
		Png = 0x8
	}
}
