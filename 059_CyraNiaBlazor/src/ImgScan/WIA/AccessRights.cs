/*
 * Reuses WiaItemFlag bit values, so RD is the OR-combined mask 0x80 | 0x01, which is 0x81.
 */
using System;

namespace CyraNia.Blazor.ImgScan.WIA
{
    [Flags]
	public enum AccessRights
	{
		CanBeDeleted = (int)WiaItemFlag.DeletedItemFlag,

		Read = (int)WiaItemFlag.ImageItemFlag,
		Write = (int)WiaItemFlag.FileItemFlag,

		RD = CanBeDeleted | Read,
		RWD = CanBeDeleted | Read | Write,
	}
}
