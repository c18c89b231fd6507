/*
 * Names which pages to save: Page, Range or All, as 0 to 2.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageSavePageOptions
  {
    Page,
    Range,
    All,
  }
}
