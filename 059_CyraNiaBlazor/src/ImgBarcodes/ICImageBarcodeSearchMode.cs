namespace CyraNia.Blazor.ImgBarcodes
{
    /// <summary>
    /// The values run from 0 to 3, and 3 equals SpeedUp | Accuracy, so they cannot be combined as
    /// bits.
    /// </summary>
    public enum ICImageBarcodeSearchMode
    {
        /// <summary>
        /// Barcodes are decoded in normal mode.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Barcodes are decoded in speed up mode.
        /// </summary>
        SpeedUp = 1,

        /// <summary>
        /// Barcodes are decoded in accuracy mode.
        /// </summary>
        Accuracy = 2,

        /// <summary>
        /// Barcodes are decoded in two pass accuracy mode.
        /// </summary>
        TwoPassAccuracy = 3,
    }
}
