/*
 * Holds a single bit value, 1, for ChildrenSingleScan.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{
	public enum TransferCapabilities
	{
		ChildrenSingleScan = 0x00000001
	}
}
