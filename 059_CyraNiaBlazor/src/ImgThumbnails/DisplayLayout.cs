/*
 * Sets Auto to -1, so default(DisplayLayout) is Vertical, not Auto.
 */
namespace CyraNia.Blazor.ImgThumbnails
{
	public enum DisplayLayout
	{
		Auto = -1,
		Vertical = 0,
		Horizontal = 1,
		Wrap = 2
	}
}
