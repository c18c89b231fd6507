/*
 * Gives each status its own bit from 0x1 to 0x800, so one status word can carry several, such as
 * FeedReady with PaperJam as 0x21.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum DocumentHandlingStatus
	{
		FeedReady = 0x00000001,
		FlatReady = 0x00000002,
		DupReady = 0x00000004,
		FlatCoverUp = 0x00000008,
		PathCoverUp = 0x00000010,
		PaperJam = 0x00000020,
		FilmTpaReady = 0x00000040,
		StorageReady = 0x00000080,
		StorageFull = 0x00000100,
		MultipleFeed = 0x00000200,
		DeviceAttention = 0x00000400,
		LampErr = 0x00000800
	}
}
