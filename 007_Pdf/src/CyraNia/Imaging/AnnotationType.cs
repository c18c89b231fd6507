/*
 * Lists the kinds of annotation, with None as the zero value that a default field gets.
 */
namespace CyraNia.Imaging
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
		LinkedImageAnnotation
	}
}
