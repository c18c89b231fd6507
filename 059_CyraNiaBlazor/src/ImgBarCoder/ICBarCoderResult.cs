namespace CyraNia.Blazor.ImgBarCoder
{
    /// <summary>
    /// Provide the image Barcode coder generation results.
    /// </summary>
    /// <remarks>
    /// The Barcode coder will provide the response Barcode image with its image properties as well as
    /// other barcode generation results dependent on the barcode generation success or failure.
    /// </remarks>
    public class ICBarCoderResult
    {
        #region Public Properties.

        /// <summary>
        /// Width and height default to 0 until the generator fills them in.
        /// </summary>
        public int BarcodeWidth
        {
            get { return this.barcodeWidth; }
            set { this.barcodeWidth = value; }
        }

        public int BarcodeHeight
        {
            get { return this.barcodeHeight; }
            set { this.barcodeHeight = value; }
        }

        /// <summary>
        /// Base64 text of the generated image. It stays null when nothing has been assigned.
        /// </summary>
        public string BarcodeBase64
        {
            get { return this.barcodeBase64; }
            set { this.barcodeBase64 = value; }
        }

        /// <summary>
        /// Kept separate from BarcodeBase64, and nothing here links the two values.
        /// </summary>
        public string BarcodeBase64Preview
        {
            get { return this.barcodeBase64Preview; }
            set { this.barcodeBase64Preview = value; }
        }

        #endregion

        #region Private Members.

        private int barcodeWidth;
        private int barcodeHeight;
        private string barcodeBase64;
        private string barcodeBase64Preview;

        #endregion
    }
}
