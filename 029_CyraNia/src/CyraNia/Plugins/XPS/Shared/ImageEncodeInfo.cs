namespace CyraNia.Plugins.XPS.Shared
{
	/// <summary>
	/// What ImageWriter renders a page into: the format, its options (null for the defaults), the
	/// DPI, and an optional target size in pixels that overrides the DPI.
	/// </summary>
	public class ImageEncodeInfo
	{
		public ImageType ImageType { get; set; }

		public ImageOptions ImageOptions { get; set; }

		public double DpiResolution { get; set; }

		public System.Drawing.Size? OutputResolution { get; set; }
	}
}
