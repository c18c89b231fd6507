/*
 * Numbers item kinds as bits from 0x1 to 0x10000. FreeItemFlag is zero and RemovedItemFlag is the
 * sign bit, where unchecked lets 0x80000000 fit the int-based enum as a negative value.
 * AccessRights reuses three of these bits.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{
	public enum WiaItemFlag
	{
		RemovedItemFlag = unchecked((int)0x80000000),
		FreeItemFlag = 0x00000000,
		ImageItemFlag = 0x00000001,
		FileItemFlag = 0x00000002,
		FolderItemFlag = 0x00000004,
		RootItemFlag = 0x00000008,
		AnalyzeItemFlag = 0x00000010,
		AudioItemFlag = 0x00000020,
		DeviceItemFlag = 0x00000040,
		DeletedItemFlag = 0x00000080,
		DisconnectedItemFlag = 0x00000100,
		HPanoramaItemFlag = 0x00000200,
		VPanoramaItemFlag = 0x00000400,
		BurstItemFlag = 0x00000800,
		StorageItemFlag = 0x00001000,
		TransferItemFlag = 0x00002000,
		GeneratedItemFlag = 0x00004000,
		HasAttachmentsItemFlag = 0x00008000,
		VideoItemFlag = 0x00010000,
	}
}
