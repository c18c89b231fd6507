/*
 * Numbers four right-angle barcode rotations as 0 to 3, plus TWBCOR_ROTX as 4.
 */
namespace CyraNia.Blazor.ImgScan;

public enum TWEI_BARCODEROTATION : int
{
    TWBCOR_ROT0 = 0,
    TWBCOR_ROT90 = 1,
    TWBCOR_ROT180 = 2,
    TWBCOR_ROT270 = 3,
    TWBCOR_ROTX = 4,
}
