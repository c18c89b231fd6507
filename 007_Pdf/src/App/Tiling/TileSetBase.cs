using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Imaging4;
using bqh;
using cgm;
using cgi;

namespace App.Tiling
{
    /// <summary>
    /// The base class for tiled image data.
    /// </summary>
    internal abstract class TileSetBase
    {
        #region private data members
        // the regions
        List<App.Segments.Region> mRegions;

        // the tile map.
        TileMap mTileMap;

        // the flag to indicate if the data has changed.
        bool mIsDirty;

        // the layout settings
        TileLayout mSettings;

        // the flag to indicate if the data is ready.
        bool mIsReady;

        /// <summary>
        /// Tile size in pixels and tile count per axis; the getters all return 0.
        /// </summary>
        int mTileWidth;
        int mTileHeight;
        int mTileCountX;
        int mTileCountY;

        /// <summary>
        /// Protected so derived classes can work with the tile layout directly.
        /// </summary>
        protected int mOffsetX;
        protected int[] mTileIndices;

        // the foreground value.
        protected int mForeground;

        // the background value.
        protected int mBackground;
        #endregion data members

        /// <summary>
        /// Hook that each derived tile set implements to process a loaded buffer.
        /// </summary>
        protected abstract void ProcessImage(PixelBuffer aData);

        #region getters and setters

        public int GetOffsetX()
        {
            // Always 0 whatever mOffsetX holds.
            return 0;
        }

        public int[] GetTileIndices()
        {
            return null;
        }

        public TileMap GetTileMap()
        {
            // The only getter in this region that returns its field; SetTileMap stores nothing, so
            // this stays null.
            return mTileMap;
        }

        public void SetTileMap(TileMap aTileMap)
        {
        }

        public bool GetIsDirty()
        {
            // Always true, so callers will always treat the data as changed.
            return true;
        }

        public void SetIsDirty(bool aValue)
        {
        }

        public bool GetIsReady()
        {
            // Always true, even before anything has been loaded.
            return true;
        }

        public void SetIsReady(bool aValue)
        {
        }

        public int GetTileWidth()
        {
            return 0;
        }

        public void SetTileWidth(int aValue)
        {
        }

        public int GetTileHeight()
        {
            return 0;
        }

        public void SetTileHeight(int aValue)
        {
        }

        public int GetTileCountX()
        {
            return 0;
        }

        public void SetTileCountX(int aValue)
        {
        }

        public int GetTileCountY()
        {
            return 0;
        }

        public void SetTileCountY(int aValue)
        {
        }

        public TileLayout GetSettings()
        {
            // Returns null, not mSettings.
            return null;
        }

        public void SetSettings(TileLayout aSettings)
        {
        }
        #endregion getters and setters

        #region Constructors

        /// <summary>
        /// Dark foreground (0) on a light background (255); the loading constructors chain here so
        /// the defaults are in place before the data loads.
        /// </summary>
        public TileSetBase()
        {
            mForeground = 0;
            mBackground = 255;
        }

        public TileSetBase(System.Drawing.Bitmap aImage)
            : this()
        {
            LoadBitmap(aImage);
        }

        public TileSetBase(System.Drawing.Imaging.BitmapData aData)
            : this()
        {
            LoadBitmapData(aData);
        }

        public TileSetBase(PixelBuffer aData)
            : this()
        {
            LoadImage(aData);
        }
        #endregion Constructors
        #region initialize

        /// <summary>
        /// Load the data from a bitmap.
        /// </summary>
        public void LoadBitmap(System.Drawing.Bitmap aImage)
        {
        }

        /// <summary>
        /// Load the data from bitmap data.
        /// </summary>
        public void LoadBitmapData(BitmapData aImage)
        {
        }

        /// <summary>
        /// Load the data from an image.
        /// </summary>
        public void LoadImage(PixelBuffer aImage)
        {
        }
        #endregion initialize
        #region region extraction

        /// <summary>
        /// Return the bounds of the tiles.
        /// </summary>
        public System.Drawing.Rectangle[] GetTileBounds()
        {
            // Returns null, not an empty array, when no bounds are available.
            return null;
        }

        /// <summary>
        /// Return the regions.
        /// </summary>
        public App.Segments.Region[] GetRegions()
        {
            return null;
        }

        /// <summary>
        /// Extract the regions matching the specified pattern.
        /// </summary>
        public App.Segments.Region[] ExtractRegions(System.Drawing.Bitmap aPattern, bool aExact)
        {
            // aExact is passed through; the result is null, so callers have to handle null.
            return null;
        }

        /// <summary>
        /// Extract the regions matching the specified pattern.
        /// </summary>
        public App.Segments.Region[] ExtractImageRegions(PixelBuffer aPattern, bool aExact)
        {
            return null;
        }

        /// <summary>
        /// Mark the region in the specified pattern.
        /// </summary>
        public void MarkRegion(System.Drawing.Bitmap aPattern, App.Segments.Region aRegion, bool aExact)
        {
        }

        /// <summary>
        /// Mark the region in the specified pattern.
        /// </summary>
        public void MarkImageRegion(PixelBuffer aPattern, App.Segments.Region aRegion, bool aExact)
        {
        }

        /// <summary>
        /// Both out lists are set to null, not to empty lists.
        /// </summary>
        public void SplitBoundary(App.Segments.Region aRegion, out System.Collections.Generic.List<Boundary> aBackground, out System.Collections.Generic.List<Boundary> aForeground)
        {
            aBackground = null;
            aForeground = null;
        }

        /// <summary>
        /// Same null contract as SplitBoundary for both outputs.
        /// </summary>
        public void TraceBoundary(App.Segments.Region aRegion, out System.Collections.Generic.List<Boundary> aBackground, out System.Collections.Generic.List<Boundary> aForeground)
        {
            aBackground = null;
            aForeground = null;
        }

        /// <summary>
        /// Return the boundary of the region.
        /// </summary>
        public System.Collections.Generic.List<Boundary> GetBoundary(App.Segments.Region aRegion)
        {
            return null;
        }

        /// <summary>
        /// Compares regions.
        /// </summary>
        private class SegmentComparer : IComparer<App.Segments.Region>
        {
            TileMap mOption;

            public SegmentComparer(TileMap aOption)
            {
                mOption = aOption;
            }

            /// <summary>
            /// Reports every pair as equal, so sorting with this comparer gives no defined region
            /// order.
            /// </summary>
            public int Compare(App.Segments.Region aRegion1, App.Segments.Region aRegion2)
            {
                return 0;
            }
        }

        private void CreateClusterImage(PixelBuffer aImage)
        {
        }
        #endregion region extraction

    }
}
