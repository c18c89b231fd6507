namespace CyraNia.Blazor.ImgBarcodes
{
    /// <summary>
    /// Defines the type of pages on which to decode barcodes of the image.
    /// </summary>
    public enum ICImageBarcodePageType
    {
        /// <summary>
        /// AllPages (0) is the value an unset field holds.
        /// </summary>
        AllPages = 0,

        SelectedPage = 1,

        PageSelection = 2,

        ImageBarcodeZones = 3,
    }
}
