namespace CyraNia.Win32.Imaging.Annotations
{
    /// <summary>
    /// Enumerated type containing all the supported annotation types.
    /// </summary>
    public enum AnnotationType
    {
        /// <summary>
        /// No annotation.
        /// </summary>
        None,
        /// <summary>
        /// Arrow annotation.
        /// </summary>
        ArrowAnnotation,
        /// <summary>
        /// Barcode zone annotation.
        /// </summary>
        BarcodeZoneAnnotation,
        /// <summary>
        /// Ellipse annotation.
        /// </summary>
        EllipseAnnotation,
        /// <summary>
        /// Embedded image annotation.
        /// </summary>
        EmbeddedImageAnnotation,
        /// <summary>
        /// Hide annotation.
        /// </summary>
        HideAnnotation,
        /// <summary>
        /// Highlight annotation.
        /// </summary>
        HighlightAnnotation,
        /// <summary>
        /// Line annotation.
        /// </summary>
        LineAnnotation,
        /// <summary>
        /// OCR zone annotation.
        /// </summary>
        OCRZoneAnnotation,
        /// <summary>
        /// Stamp annotation.
        /// </summary>
        StampAnnotation,
        /// <summary>
        /// Text annotation.
        /// </summary>
        TextAnnotation,
        /// <summary>
        /// Zoom to zone annotation.
        /// </summary>
        ZoomToZoneAnnotation
    }

    
}
