using System.Collections.Generic;
using System.Drawing;
using cfu;
using Imaging4;

namespace App.Converters
{
    /// <summary>
    /// Converts images between pixel formats.
    /// </summary>
    ///	<seealso cref="FormatConverterBase"/>
    internal class PixelFormatConverter : FormatConverterBase
    {
        #region private data members

        #region tile related
        /// <summary>
        /// Side length of the square tiles; both constructors set it to 64, so a 640 x 480 input
        /// spans 10 x 8 tiles (the last row only partly filled).
        /// </summary>
        int mTileSize;
        #endregion tile related

        #region input mapping
        /// <summary>
        /// Keyed by the input format, with the value being the format it is converted to.
        /// </summary>
        Dictionary<System.Drawing.Imaging.PixelFormat, System.Drawing.Imaging.PixelFormat> mFormatMap;

        /// <summary>
        /// Get the input pixel formats supported by the op.
        /// </summary>
        internal override Dictionary<System.Drawing.Imaging.PixelFormat, System.Drawing.Imaging.PixelFormat> GetFormatMap()
        {
            // Returns null rather than an empty map, so callers have to handle null.
            return null;
        }
        #endregion Input Mapping
        #endregion private data members

        /// <summary>
        /// Get the number of formats.
        /// </summary>
        public int GetFormatCount()
        {
            // Always returns 0 here, and SetFormatCount keeps nothing, so the count cannot be
            // changed through this pair.
            return 0;
        }

        /// <summary>
        /// Set the number of formats.
        /// </summary>
        public void SetFormatCount(int aCount)
        {
        }

        #region constructors
        public PixelFormatConverter()
            : base()
        {
            mTileSize = 64;
        }

        /// <summary>
        /// The index argument is ignored; this constructor behaves the same as the parameterless
        /// one.
        /// </summary>
        public PixelFormatConverter(int aIndex)
            : base()
        {
            mTileSize = 64;
        }
        #endregion constructors

        #region method implementations
        /// <summary>
        /// Works only inside lRoi; lInput and lOutput are supplied by the caller.
        /// </summary>
        internal override void Compute24Bits(PixelBuffer lInput, PixelBuffer lOutput, System.Drawing.Rectangle lRoi)
        {
        }
        #endregion method implementations
    }
}
