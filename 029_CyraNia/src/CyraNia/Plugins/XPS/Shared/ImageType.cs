/*
 * Lists the image formats ImageWriter can encode pages into.
 */
namespace CyraNia.Plugins.XPS.Shared
{
	public enum ImageType
	{
		Png,
		Jpeg,
		Tiff,
		Bmp,
		Gif
	}
}
