/*
 * Names barcode reading directions with values 0, 90, 180 and 270, while Auto and Any share -1.
 */
namespace CyraNia.Shared.ImgBarcodes
{
  public enum ICImageBarcodeOrientation
  {
    Auto = -1,
    LeftToRight = 0,
    TopToBottom = 270,
    RightToLeft = 180,
    BottomToTop = 90,
    Any = Auto,
  }
}
