/*
 * Uses flag bits 1, 2 and 4 that combine with OR, so all three together give 7.
 */
using System;

namespace CyraNia.Blazor.ImgScan.WIA
{

    [Flags]
	public enum SuppressPropertyPage
	{
		ScannerItemGeneral = 0x00000001,
		CameraItemGeneral = 0x00000002,
		DeviceGeneral = 0x00000004
	}
}
