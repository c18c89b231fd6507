/*
 * Uses single-bit flags from 0x1 to 0x2000, so a device's capabilities combine into one int and
 * are tested with bitwise AND. For example, Feed | Dup gives 0x5.
 */
using System;

namespace CyraNia.Blazor.ImgScan.WIA
{
	[Flags]
	public enum DocumentHandlingCapabilities
	{
		Feed = 0x00000001,
		Flat = 0x00000002,
		Dup = 0x00000004,
		DetectFlat = 0x00000008,
		DetectScan = 0x00000010,
		DetectFeed = 0x00000020,
		DetectDup = 0x00000040,
		DetectFeedAvail = 0x00000080,
		DetectDupAvail = 0x00000100,
		FilmTpa = 0x00000200,
		DetectFilmTpa = 0x00000400,
		Stor = 0x00000800,
		DetectStor = 0x00001000,
		AdvancedDup = 0x00002000
	}
}
