/*
 * Names annotation kinds; None is 0, the rest count up to ZoomToZoneAnnotation at 11, then jump to
 * 13 and 14, so no member has value 12.
 */
namespace CyraNia.Shared.ImgAnnotations
{
  public enum AnnotationType
  {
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
    FreeDrawAnnotation = 13, // 0x0000000D
    LineSegmentsAnnotation = 14, // 0x0000000E
  }
}
