namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image Printer Options
    /// </summary>
    public enum ICImagePrintOptions
    {
        /// <summary>
        /// Actual size
        /// </summary>
        ActualSize,
        /// <summary>
        /// Fit to page
        /// </summary>
        FitToPage = 2,
    }
}
