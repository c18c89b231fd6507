/*
 * Names how scanned pages are split into documents, None at 0 through PageCount at 3.
 */
namespace CyraNia.Shared.ImgScan
{
  public enum ICImagePageSeparationType
  {
    None,
    BlankPage,
    Barcode,
    PageCount,
  }
}
