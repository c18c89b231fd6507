namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image Printer Orientation
    /// </summary>
    public enum ICImagePrintOrientation
    {
        /// <summary>
        /// Automatic
        /// </summary>
        Automatic,
        /// <summary>
        /// Normal
        /// </summary>
        Normal,
    }
}
