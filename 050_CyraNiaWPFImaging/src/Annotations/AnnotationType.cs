namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// Serialized by integer value, so append new kinds and never reorder.
    /// </summary>
    [System.Serializable()]
    public enum AnnotationType
    {

        /// <summary>
        /// Value zero, the default for unset fields.
        /// </summary>
        None,

        ArrowAnnotation,

        BarcodeZoneAnnotation,

        EllipseAnnotation,

        EmbeddedImageAnnotation,

        HideAnnotation,

        HighlightAnnotation,

        LineAnnotation,

        OCRZoneAnnotation,

        StampAnnotation,

        TextAnnotation,

        ZoomToZoneAnnotation,

        // The two kinds ImgAnnotations names and this enum lacked, at the values 031's and the
        // engine's enums give them.
        FreeDrawAnnotation = 13,

        LineSegmentsAnnotation = 14
	}
}
