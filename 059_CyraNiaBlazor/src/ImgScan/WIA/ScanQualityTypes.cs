namespace CyraNia.Blazor.ImgScan.WIA
{
    /// <summary>
    /// Represents types of device scanning qualities.
    /// </summary>
	public enum ScanQualityTypes { 
	
		/// <summary>
		/// Device has no preference on the scanning quality.
		/// </summary>
		None = 0x00000000,   // (no preference)

		/// <summary>
		/// Scan for a smaller document filesize rather than document quality.
		/// </summary>
		MinimizeSize = 0x00010000,

		/// <summary>
		/// Scan for document quality rather than linear time.
		/// </summary>
		MaximizeQuality = 0x00020000,

		/// <summary>
		/// Scan is a preview -- use a fast scan.
		/// </summary>
		BestPreview = 0x00040000,
	}

}
