/*
 * Lists barcode orientations as fixed int values.
 */
using System.Drawing.Imaging;

namespace CyraNia.Imaging.Barcodes
{
    public enum ICImageBarcodeOrientation : int
    {
        /// <summary>
        /// Zero, so an unset orientation defaults to Auto.
        /// </summary>
        Auto = 0,
        LeftToRight = 1,
        TopToBottom = 2,
        RightToLeft = 3,
        BottomToTop = 4,
    }
}
