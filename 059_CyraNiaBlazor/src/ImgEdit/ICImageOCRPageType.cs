namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// OCR PageType
    /// </summary>
    public enum ICImageOCRPageType
    {
        /// <summary>
        /// All pages
        /// </summary>
        AllPages,
        /// <summary>
        /// Selected Page
        /// </summary>
        SelectedPage ,
        /// <summary>
        /// page selection
        /// </summary>
        PageSelection,
        /// <summary>
        ///  OCR of the selected zones (image annotation)
        /// </summary>
        ImageZoneOCR
    }

}
