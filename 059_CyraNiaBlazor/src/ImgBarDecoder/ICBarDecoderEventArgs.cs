using System;
using System.Collections.Generic;

namespace CyraNia.Blazor.ImgBarDecoder
{
    /// <summary>
    /// Provide the Barcode decoder event arguments and results.
    /// </summary>
    /// <remarks>
    /// The Barcode decoder will provide a list of barcodes detected on the image with their specific properties 
    /// dependent of barcode type and region in the image.
    /// </remarks>
    public class ICBarDecoderEventArgs : EventArgs
    {
        #region Public Properties.

        /// <summary>
        /// Null until it is assigned. An empty list and a null list are both possible and mean
        /// different states.
        /// </summary>
        public List<ICBarDecoderResults> BarDecoderResults
        {
            get { return this.barDecoderResults; }
            set { this.barDecoderResults = value; }
        }
        #endregion

        #region Private Members.

        /// <summary>
        /// No list is created by default.
        /// </summary>
        private List<ICBarDecoderResults> barDecoderResults;
        #endregion
    }
}
