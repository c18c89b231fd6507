/*
 * Numbers the kinds of image annotation, with None as 0. Values run from 1 to 14 but skip 12, so
 * casting 12 to this type gives a value that matches no name.
 */
namespace CyraNia.Blazor.ImgAnnotations
{
    public enum AnnotationType
    {
        None = 0,
        ArrowAnnotation = 1,
        BarcodeZoneAnnotation = 2,
        EllipseAnnotation = 3,
        EmbeddedImageAnnotation = 4,
        HideAnnotation = 5,
        HighlightAnnotation = 6,
        LineAnnotation = 7,
        OCRZoneAnnotation = 8,
        StampAnnotation = 9,
        TextAnnotation = 10,
        ZoomToZoneAnnotation = 11,
        FreeDrawAnnotation = 13,
        LineSegmentsAnnotation = 14
    }
}
