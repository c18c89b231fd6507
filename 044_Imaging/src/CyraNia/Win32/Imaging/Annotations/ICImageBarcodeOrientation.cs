namespace CyraNia.Win32.Imaging.Annotations
{
    /// <summary>
    /// Enumerated type containing all the available barcode orientations for barcode detection
    /// </summary>
    public enum ICImageBarcodeOrientation
    {
        /// <summary>
        /// Automatic barcode orientation
        /// </summary>
        Auto,
        /// <summary>
        /// Left to right barcode orientation
        /// </summary>
        LeftToRight,
        /// <summary>
        /// Top to bottom barcode orientation
        /// </summary>
        TopToBottom,
        /// <summary>
        /// Right to left barcode orientation
        /// </summary>
        RightToLeft,
        /// <summary>
        /// Bottom to top barcode orientation
        /// </summary>
        BottomToTop
    }
}
