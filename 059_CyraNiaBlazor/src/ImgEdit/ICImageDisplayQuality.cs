namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image Display Quality
    /// </summary>
    public enum ICImageDisplayQuality
    {
        /// <summary>
        /// The Default mode.
        /// </summary>
        Default,
        /// <summary>
        /// Low quality
        /// </summary>
        Low ,
        /// <summary>
        /// High quality
        /// </summary>
        High ,
        /// <summary>
        ///  Bilinear interpolation mode.
        ///  No prefiltering is done.
        /// </summary>
        Bilinear,
        /// <summary>
        /// Bicubic interpolation mode.
        /// No prefiltering is done.
        /// </summary>
        Bicubic,
        /// <summary>
        /// Nearest Neighbor interpolation mode.
        /// This is close to normal GDI+ rendering mode.
        /// </summary>
        NearestNeighbor,
        /// <summary>
        ///  High quality Bilinear interpolation mode.
        ///  Prefiltering is done to ensure high quality.
        /// </summary>
        HighQualityBilinear,
        /// <summary>
        /// High quality Bicubic interpolation mode.
        /// Prefiltering is done to ensure high quality.
        /// </summary>
        HighQualityBicubic,
    }
}
