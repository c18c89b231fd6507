using CyraNia.Blazor.ImgBarcodes;

namespace CyraNia.Blazor.ImgBarDecoder
{
    /// <summary>
    /// Provide the Barcode decoder results and detected information.
    /// </summary>
    /// <remarks>
    /// The Barcode decoder results will provide the information extracted from the current image in the viewport.
    /// The decoded text, barcode type, page index, zone index and barcode orientation.
    /// </remarks>
    public class ICBarDecoderResults
    {
        #region Public Properties.

        /// <summary>
        /// Decoded text, null until it is set.
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        public int Count
        {
            get { return this.count; }
            set { this.count = value; }
        }

        /// <summary>
        /// The zone index inside the page where the barcode was found.
        /// </summary>
        public int ZoneID
        {
            get { return this.zoneID; }
            set { this.zoneID = value; }
        }

        /// <summary>
        /// The page index of the multipage image. Whether it counts from 0 or 1 is not fixed here.
        /// </summary>
        public int PageIndex
        {
            get { return this.pageIndex; }
            set { this.pageIndex = value; }
        }

        /// <summary>
        /// BarcodeType and BarcodeOrientation default to the enums' zero value when they are not
        /// set.
        /// </summary>
        public ICImageBarcodeType BarcodeType
        {
            get { return this.barcodeType; }
            set { this.barcodeType = value; }
        }

        public ICImageBarcodeOrientation BarcodeOrientation
        {
            get { return this.barcodeOrientation; }
            set { this.barcodeOrientation = value; }
        }
        #endregion

        private string text;
        private int count;
        private int zoneID;
        private int pageIndex;
        private ICImageBarcodeType barcodeType;
        private ICImageBarcodeOrientation barcodeOrientation;
    }
}
