/*
 * Uses two codes whose names and values run opposite: White1 is 0 and White0 is 1.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum PhotometricInterpretation
	{
		White1 = 0,
		White0 = 1
	}
}
