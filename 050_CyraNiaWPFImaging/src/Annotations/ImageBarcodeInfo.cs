using System;
using CyraNia.Resources;


namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// This enumerator defines the supported barcodes orientation.
    /// </summary>
    [Serializable]
    public enum ICImageBarcodeOrientation
    {
        /// <summary>automatically detect the barcode orientation</summary>
        Auto,
        /// <summary>The code is read on scanline going from left to right</summary>
        LeftToRight,
        /// <summary>The code is read on scanline going from top to bottom</summary>        
        TopToBottom,        
        /// <summary>The code is read on scanline going from right to left</summary>
        RightToLeft,
        /// <summary>The code is read on scanline going from bottom to top</summary>
        BottomToTop
    }

    /// <summary>
    /// This enumerator defines the supported barcodes type.
    /// </summary>   
    [Serializable]
    public enum ICImageBarcodeType
    {
        /// <summary>automatically detect the barcode type</summary>    
        Auto,
        /// <summary>Points to Code11 barcode types</summary>                
        Code11,
        /// <summary>Points to Code39 barcode types (HIBC or LIC, Full ASCII)</summary>        
        Code39,       
        /// <summary>Points to Code93 barcode types</summary>
        Code93,
        /// <summary>Points to Interleaved 2 of 5 barcode types</summary>
        Interleaved2of5,
        /// <summary>Points to Codabar barcode types</summary>                
        Codabar,
        /// <summary>Points to UPC-A barcode types</summary>
        UPCA,
        /// <summary>Points to EAN-8 barcode types</summary>
        EAN8,
        /// <summary>Points to EAN-13 barcode types</summary>
        EAN13,
        /// <summary>Points to Code128 barcode types</summary>
        Code128
    }
}
