using System.Drawing;
using System.ComponentModel;
using Imaging4;
using bqh;
using bqi;

namespace App.Segments
{
    /// <summary>
    /// Defines a region within an image.
    /// </summary>
    /// <seealso cref="App.Colors.ColorTile"/>
    /// <seealso cref="cgm.TileMap"/>
    /// <seealso cref="App.Tiling.TileSetBase"/>
    internal class Region
    {
        #region private data members
        #region input

        // the image containing the region.
        PixelBuffer mImage;

        /// <summary>
        /// Set the image containing the region.
        /// </summary>
        [Browsable(false)]
        public PixelBuffer Image
        {
            get
            {
                // Always returns null whatever was set, so a Region never exposes its image
                // through this property.
                return null;
            }
            internal set
            {
            }
        }
        #endregion input

        #region visibility

        bool mVisible;

        /// <summary>
        /// The flag indicating if the region is visible.
        /// </summary>
        [Browsable(false)]
        public bool IsVisible
        {
            get
            {
                // Always reports visible; the setter stores nothing.
                return true;
            }
            internal set
            {
            }
        }
        #endregion visibility

        #region output
        // bounding box, with the image origin at the upper left corner.
        System.Drawing.Rectangle mBox;

        // identification number of the region.
        int mID;

        // width of the region.
        int mWidth;

        // kind of the region.
        PointFeature mKind;

        // score of the region.
        double mScore;

        // the fill color
        System.Drawing.Color mFillColor;

        // the border color
        System.Drawing.Color mBorderColor;

        /// <summary>
        /// Get the bounding box of the region.
        /// </summary>
        public Rectangle GetBounds()
        {
            // Returns the box given at construction, in image coordinates with the origin at the
            // upper left.
            return mBox;
        }

        /// <summary>
        /// Get the identification number of the region.
        /// </summary>
        [Browsable(false)]
        public int ID
        {
            get
            {
                // Always 0, even though the constructor stores aID in mID, so the copy
                // constructor's mID = aRegion.ID copies 0.
                return 0;
            }
            internal set
            {
            }
        }

        /// <summary>
        /// Get the width of the region.
        /// </summary>
        public int GetWidth()
        {
            // Always 0, so copies made by the copy constructor get a width of 0.
            return 0;
        }

        internal void SetWidth(int aWidth)
        {
        }

        /// <summary>
        /// Get the score of the region.
        /// </summary>
        public double GetScore()
        {
            // Always 0, so copies made by the copy constructor get a score of 0.
            return 0;
        }

        internal void SetScore(double aScore)
        {
        }

        /// <summary>
        /// Get the kind of the region.
        /// </summary>
        public PointFeature GetKind()
        {
            // Returns the stored kind, but SetKind keeps nothing, so it stays at the value given
            // to the constructor or copied there.
            return mKind;
        }

        internal void SetKind(PointFeature aKind)
        {
        }

        /// <summary>
        /// Get the fill color of the region.
        /// </summary>
        public System.Drawing.Color GetFillColor()
        {
            return mFillColor;
        }

        internal void SetFillColor(System.Drawing.Color aColor)
        {
        }

        /// <summary>
        /// Get the border color of the region.
        /// </summary>
        public System.Drawing.Color GetBorderColor()
        {
            return mBorderColor;
        }

        internal void SetBorderColor(System.Drawing.Color aColor)
        {
        }
        #endregion output

        #endregion private data members

        #region constructors

        /// <summary>
        /// Only the ID and box are set; width, score, kind and colours keep their defaults (0,
        /// default PointFeature, Color.Empty).
        /// </summary>
        public Region(int aID, System.Drawing.Rectangle aBox)
        {
            mID = aID;
            mBox = aBox;
        }

        /// <summary>
        /// Box and colours are read straight from the fields, while ID, width and score go through
        /// getters that return 0, so only the box, kind and colours carry over.
        /// </summary>
        public Region(Region aRegion)
        {
            mID = aRegion.ID;
            mBox = aRegion.mBox;
            mWidth = aRegion.GetWidth();
            mScore = aRegion.GetScore();
            mKind = aRegion.GetKind();

            mFillColor = aRegion.mFillColor;
            mBorderColor = aRegion.mBorderColor;
        }
        #endregion
    }
}
