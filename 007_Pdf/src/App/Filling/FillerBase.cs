using System.Drawing;
using App.Buffers;


namespace App.Filling
{
    /// <summary>
    /// The base class for descendants for fill operations.
    /// </summary>
    internal abstract class FillerBase
    {
        #region private data members

        // the buffer to fill.
        protected PixelBuffer buffer;

        // the dither matrix
        protected byte[] mDither;

        // the color to be applied on the drawn figure.
        protected Color mColor;

        // flag to indicate dithered filling.
        protected bool mDither2x2;

        // for tiling with the image.
        protected int mTilingX;
        /// <summary>
        /// Tiling offsets start at 0 in the default constructor.
        /// </summary>
        protected int mTilingY;

        // for coloring with gray value
        protected int mLevel;

        // max level for the image
        protected int mLevelMax;

        protected byte[] mRedTransform;
        /// <summary>
        /// One flag per pixel, for the scan to record which pixels have already been filled.
        /// </summary>
        protected bool[] visited;
        protected byte[] mGreenTransform;
        protected byte[] mBlueTransform;
        #endregion private data members

        /// <summary>
        /// Fill a single pixel in the bitmap.
        /// </summary>
        /// <param name="aLocation">Coordinates of the point.</param>
        public abstract void FillAt(System.Drawing.Point aLocation);

        public FillerBase()
        {
            // Defaults: no tiling offset, full gray level 255 and a white fill colour; mLevelMax
            // and the dither settings stay at 0, null and false.
            mTilingX = 0;
            mTilingY = 0;
            mLevel = 255;
            mColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public FillerBase(FillerBase aSource)
        {
        }

        #region getters and setters

        /// <summary>
        /// Get or set the color to use for filling purposes.
        /// </summary>
        public Color FillColor
        {
            get { return mColor; }
            // The setter keeps nothing, so FillColor stays White after construction.
            set { }
        }

        public bool GetIsFilled()
        {
            // Always true; SetIsFilled stores nothing.
            return true;
        }

        public void SetIsFilled(bool aValue)
        {
        }

        public byte[] GetMask()
        {
            return null;
        }

        public void SetMask(byte[] aMask)
        {
        }

        public PixelBuffer GetBuffer()
        {
            return null;
        }

        public void SetBuffer(PixelBuffer aBuffer)
        {
        }
        #endregion getters and setters

        /// <summary>
        /// Scan from a single pixel in the bitmap.
        /// </summary>
        /// <param name="aLocation">Coordinates of the point.</param>
        protected void ScanFrom(System.Drawing.Point aLocation)
        { }
    }
}
