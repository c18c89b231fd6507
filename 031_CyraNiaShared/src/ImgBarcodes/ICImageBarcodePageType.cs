/*
 * Names page scopes for barcode work, AllPages at 0 through FirstPage at 4.
 */
namespace CyraNia.Shared.ImgBarcodes
{
  public enum ICImageBarcodePageType
  {
    AllPages,
    SelectedPage,
    PageSelection,
    ImageBarcodeZones,
    FirstPage,
  }
}
