using System;

namespace CyraNia.Blazor.ImgBarCoder
{
    /// <summary>
    /// Provide the Barcode coder event arguments and results.
    /// </summary>
    /// <remarks>
    /// The Barcode coder will provide the response Barcode image with its image properties as well as
    /// other barcode generation results dependent on the barcode generation success or failure.
    /// </remarks>
    public class ICBarCoderEventArgs : EventArgs
    {
        #region Public Properties.

        /// <summary>
        /// Null until it is assigned, so handlers should check it before reading the result.
        /// </summary>
        public ICBarCoderResult BarCoderResult
        {
            get { return this.barCoderResult; }
            set { this.barCoderResult = value; }
        }
        #endregion

        #region Private Members.

        /// <summary>
        /// No default instance is created.
        /// </summary>
        private ICBarCoderResult barCoderResult;
        #endregion
    }
}
