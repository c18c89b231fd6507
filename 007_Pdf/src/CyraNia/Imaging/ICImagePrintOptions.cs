/*
 * How an image is scaled for printing, with ActualSize as the default.
 */
namespace CyraNia.Imaging
{
	public enum ICImagePrintOptions
	{
		ActualSize,
		BestFit,
		FitToPage
	}
}
