using System.Drawing.Imaging;
using System.Drawing;
using Imaging4;

namespace App.Colors
{
    /// <summary>
    /// Represent a tile set with a color.
    /// </summary>
    /// <seealso cref="App.Tiling.TileSetBase"/>
    internal class ColorTile : App.Tiling.TileSetBase
    {
        #region private data members

        // background and foreground values.
        private byte mBackground;
        /// <summary>
        /// Byte versions of the values that TileSetBase also holds as int fields with the same
        /// names.
        /// </summary>
        private byte mForeground;

        // the pixel value that will be used as temporary data, during the segmentation operation.
        private byte mMarking;
        #endregion private data members

        #region output data.

        /// <summary>
        /// Get the <see cref="Color" /> of the tile.
        /// </summary>
        public System.Drawing.Color GetColor()
        {
            // Always Color.Empty, so a colour passed to SetColor is never returned.
            return System.Drawing.Color.Empty;
        }

        /// <summary>
        /// Set the <see cref="Color" /> of the tile.
        /// </summary>
        public void SetColor(System.Drawing.Color aColor)
        {
        }
        #endregion output data.

        #region constructors.
        public ColorTile()
            : base()
        {
        }

        /// <summary>
        /// Each of these constructors hands the data to the TileSetBase constructor of the same
        /// kind, which loads it after defaulting foreground to 0 and background to 255.
        /// </summary>
        public ColorTile(System.Drawing.Bitmap aData)
            : base(aData)
        { }

        public ColorTile(BitmapData aData)
            : base(aData)
        { }

        public ColorTile(PixelBuffer aData)
            : base(aData)
        { }
        #endregion constructors.
        #region image processing

        /// <summary>
        /// Runs once for each derived class on loaded data; this class does no work here.
        /// </summary>
        protected override void ProcessImage(PixelBuffer aData)
        {
        }
        #endregion image processing

    }
}
