namespace CyraNia.Blazor.ImgScan.WIA
{
    /// <summary>
	/// Represents different types of scanning WiaDevice supports.
	/// </summary>
	public enum ScanTypes
	{
		/// <summary>
		/// The values equal the image-type bits of CurrentIntent, so a masked intent casts directly
		/// here. There is no [Flags].
		/// </summary>
		None = 0x00000000,   // (no preference)

        /// <summary>
        /// Supports color scanning.
        /// </summary>
		Color = 0x00000001,   // Color

        /// <summary>
        /// Supports greysacle scanning.
        /// </summary>
        Grayscale = 0x00000002,   // Grayscale

        /// <summary>
        /// Supports text scanning.
        /// </summary>
        Text = 0x00000004,   // Text
	}
}
