/*
 * Uses bit flags that select paper source and page order, and they combine with OR. For example,
 * Feeder | Duplex gives 0x5.
 */
using System;

namespace CyraNia.Blazor.ImgScan.WIA
{
    [Flags]
	public enum DocumentHandlingSelect
	{
		Feeder = 0x00000001,
		Flatbed = 0x00000002,
		Duplex = 0x00000004,
		FrontFirst = 0x00000008,
		BackFirst = 0x00000010,
		FrontOnly = 0x00000020,
		BackOnly = 0x00000040,
		NextPage = 0x00000080,
		Prefeed = 0x00000100,
		AutoAdvance = 0x00000200,
		AdvancedDuplex = 0x00000400
	}
}
