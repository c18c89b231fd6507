/*
 * Names barcode search modes, Normal at 0 through SearchAll at 4.
 */
namespace CyraNia.Shared.ImgBarcodes
{
  public enum ICImageBarcodeSearchMode
  {
    Normal,
    SpeedUp,
    Accuracy,
    TwoPassAccuracy,
    SearchAll,
  }
}
