/*
 * Uses flag bits 1, 2 and 4 that combine with OR, so Select | Negative gives 5.
 */
using System;

namespace CyraNia.Blazor.ImgScan.WIA
{

    [Flags]
	public enum TransparencySelect
	{
		Select = 0x00000001,
		Positive = 0x00000002,
		Negative = 0x00000004
	}
}
