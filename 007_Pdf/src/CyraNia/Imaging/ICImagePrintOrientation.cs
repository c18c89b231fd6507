/*
 * Print orientation choice, with Automatic as the default zero value.
 */
namespace CyraNia.Imaging
{
	public enum ICImagePrintOrientation
	{
		Automatic,
		Normal
	}
}
