/*
 * Uses source bits 1, 2 and 4, the same values as Feeder, Flatbed and Duplex in
 * DocumentHandlingSelect.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{
	public enum DocumentSources
	{
		SingleSided = 0x00000001,
		Flatbed = 0x00000002,
		DoubleSided = 0x00000004,
	}
}
