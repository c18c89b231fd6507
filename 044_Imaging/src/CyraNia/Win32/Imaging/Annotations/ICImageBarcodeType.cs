namespace CyraNia.Win32.Imaging.Annotations
{
    /// <summary>
    /// Enumerated type containing all the barcode types supported for barcode detection.
    /// </summary>
    public enum ICImageBarcodeType
    {
        /// <summary>
        /// Autodetects the barcode symbology and attempts to read the barcode.
        /// </summary>
        Auto = 0,
        /// <summary>
        /// USD8 Code (Code 11)
        /// </summary>
        Code11,
        /// <summary>
        /// Code 39
        /// </summary>
        Code39,
        /// <summary>
        /// Code 93
        /// </summary>
        Code93,
        /// <summary>
        /// Interleaved 2 of 5.
        /// </summary>
        Interleaved2of5,
        /// <summary>
        /// Codabar
        /// </summary>
        Codabar,
        /// <summary>
        /// UPC-A barcode
        /// </summary>
        UPCA,
        /// <summary>
        /// EAN-8
        /// </summary>
        EAN8,
        /// <summary>
        /// EAN-13
        /// </summary>
        EAN13,
        /// <summary>
        /// Code 128
        /// </summary>
        Code128
    }
}
