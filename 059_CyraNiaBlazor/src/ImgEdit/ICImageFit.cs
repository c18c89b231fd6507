namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image Fit size
    /// </summary>
    public enum ICImageFit
    {
        /// <summary>
        /// None
        /// </summary>
        None = -1,
        /// <summary>
        /// Best Fit
        /// </summary>
        BestFit = 0,
        /// <summary>
        /// Fit To Width
        /// </summary>
        FitToWidth = 1,
        /// <summary>
        /// Fit To Height
        /// </summary>
        FitToHeight = 2,
        /// <summary>
        /// Original Image Size
        /// </summary>
        OriginalSize = 3,
        /// <summary>
        /// Parent Width
        /// </summary>
        ParentWidth = 4,
        /// <summary>
        /// Parent Height
        /// </summary>
        ParentHeight = 5,
        /// <summary>
        /// Auto fit size
        /// </summary>
        Auto = 6,
    }
}
