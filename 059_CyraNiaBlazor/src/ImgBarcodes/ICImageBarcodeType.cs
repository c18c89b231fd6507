namespace CyraNia.Blazor.ImgBarcodes
{
    /// <summary>
    /// Most values are single bits, but CODE11 (3) and CODE39EXT (13) are not. For example, 13
    /// &amp; CODE39 (4) is nonzero.
    /// </summary>
    public enum ICImageBarcodeType
    {
        /// <summary>
        /// Attempts to detect the barcode type automatically.
        /// Do not use this constant unless you want to retrieve the barcode type as a result.
        /// </summary>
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
        UPCE = 32768
    }
}
