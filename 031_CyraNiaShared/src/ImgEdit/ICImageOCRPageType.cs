/*
 * Names page scopes for OCR, AllPages at 0 through ImageZoneOCR at 3.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageOCRPageType
  {
    AllPages,
    SelectedPage,
    PageSelection,
    ImageZoneOCR,
  }
}
