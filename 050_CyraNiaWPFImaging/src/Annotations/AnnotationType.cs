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

        ZoomToZoneAnnotation
	}
}
