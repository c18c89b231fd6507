namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image Selection type
    /// </summary>
    public enum ICSelectionType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Selection (Mouse Rect)
        /// </summary>
        Selection,
        /// <summary>
        /// Zoom Selection
        /// </summary>
        ZoomSelection,
        /// <summary>
        /// Clear Selection
        /// </summary>
        ClearSelection,
        /// <summary>
        /// Crop selection
        /// </summary>
        CropSelection,
        /// <summary>
        /// Hand Pan
        /// </summary>
        HandPan,
        /// <summary>
        /// Magnifying Glass
        /// </summary>
        MagnifyingGlass,
        /// <summary>
        /// Annotation Selection 
        /// </summary>
        AnnotationSelection,
        /// <summary>
        /// Text Selection
        /// </summary>
        TextSelection,
        /// <summary>
        /// OCR Selection
        /// </summary>
        OCRSelection,

    }

}
