/*
 * Names selection and view interaction modes, None at 0 through OCRSelection at 9.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICSelectionType
  {
    None,
    Selection,
    ZoomSelection,
    ClearSelection,
    CropSelection,
    HandPan,
    MagnifyingGlass,
    AnnotationSelection,
    TextSelection,
    OCRSelection,
  }
}
