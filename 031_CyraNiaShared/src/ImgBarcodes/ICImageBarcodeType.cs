/*
 * Names barcode types by fixed codes that are not in declared order, and AUTO and Any share 0.
 */
namespace CyraNia.Shared.ImgBarcodes
{
  public enum ICImageBarcodeType
  {
    AUTO = 0,
    CODE11 = 3,
    CODE39EXT = 13,
    CODABAR = 2,
    CODE39 = 4,
    CODE93 = 8,
    CODE128 = 16,
    EAN8 = 64,
    EAN13 = 128,
    ILV2OF5 = 256,
    PDF417 = 1024,
    QRCODE = 2048,
    UPCA = 16384,
    UPCE = 32768,
    Any = AUTO,
  }
}
