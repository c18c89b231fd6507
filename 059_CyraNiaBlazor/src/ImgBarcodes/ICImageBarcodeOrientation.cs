namespace CyraNia.Blazor.ImgBarcodes
{
    /// <summary>
    /// Except for Auto (-1), the values are multiples of 90 from 0 to 270. TopToBottom is 270,
    /// while BottomToTop is 90.
    /// </summary>
    public enum ICImageBarcodeOrientation
    {
        /// <summary>
        /// Attempts to detect the barcode orientation automatically.
        /// </summary>
        Auto = -1,

        /// <summary>
        /// Barcodes are oriented left to right.
        /// </summary>
        LeftToRight = 0,

        /// <summary>
        /// Barcodes are oriented top to bottom.
        /// </summary>
        TopToBottom = 270,

        /// <summary>
        /// Barcodes are oriented right to left.
        /// </summary>
        RightToLeft = 180,

        /// <summary>
        /// Barcodes are oriented bottom to top.
        /// </summary>
        BottomToTop = 90
    }
}
