namespace CyraNia.Blazor.ImgScan.WIA
{

	/// <summary>
	/// Values of the WIA_IPS_PAGE_SIZE property. PageSizeAttrib holds each paper's width and height
	/// in thousandths of an inch (GetPageInchesSizeValue divides by 1000).
	/// </summary>
	public enum PageSize
	{
		[PageSizeAttrib(8268, 11693)]
		A4 = 0x0,
		[PageSizeAttrib(8500, 11000)]
		Letter = 0x1,
		Custom = 0x2,
		[PageSizeAttrib(8500, 14000)]
		USLegal = 0x3,
		[PageSizeAttrib(11000, 17000)]
		USLedger = 0x4,
		[PageSizeAttrib(5500, 8500)]
		USStatement = 0x5,
		[PageSizeAttrib(3543, 2165)]
		BusinessCard = 0x6,
		[PageSizeAttrib(33110, 46811)]
		IsoA0 = 0x7,
		[PageSizeAttrib(23386, 33110)]
		IsoA1 = 0x8,
		[PageSizeAttrib(16535, 23386)]
		IsoA2 = 0x9,
		[PageSizeAttrib(11693, 16535)]
		IsoA3 = 0xA,
		[PageSizeAttrib(5827, 8268)]
		IsoA5 = 0xB,
		[PageSizeAttrib(4134, 5827)]
		IsoA6 = 0xC,
		[PageSizeAttrib(2913, 4134)]
		IsoA7 = 0xD,
		[PageSizeAttrib(2047, 2913)]
		IsoA8 = 0xE,
		[PageSizeAttrib(1457, 2047)]
		IsoA9 = 0xF,
		[PageSizeAttrib(1024, 1457)]
		IsoA10 = 0x10,
		[PageSizeAttrib(39370, 55669)]
		IsoB0 = 0x11,
		[PageSizeAttrib(27835, 39370)]
		IsoB1 = 0x12,
		[PageSizeAttrib(19685, 27835)]
		IsoB2 = 0x13,
		[PageSizeAttrib(13898, 19685)]
		IsoB3 = 0x14,
		[PageSizeAttrib(9843, 13898)]
		IsoB4 = 0x15,
		[PageSizeAttrib(6929, 9843)]
		IsoB5 = 0x16,
		[PageSizeAttrib(4921, 6929)]
		IsoB6 = 0x17,
		[PageSizeAttrib(3465, 4921)]
		IsoB7 = 0x18,
		[PageSizeAttrib(2441, 3465)]
		IsoB8 = 0x19,
		[PageSizeAttrib(1732, 2441)]
		IsoB9 = 0x1A,
		[PageSizeAttrib(1220, 1732)]
		IsoB10 = 0x1B,
		Auto = 0x64
	}
}
