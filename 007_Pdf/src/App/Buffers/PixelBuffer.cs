using System;
using System.Drawing;
using System.Drawing.Imaging;

using App.Native;

namespace App.Buffers
{
    /// <summary>
    /// The 1D data of an image.
    /// </summary>
    internal class PixelBuffer : IDisposable
    {
        #region private data members

        // original bitmap
        Bitmap mData;

        // width and height
        int mWidth;
        /// <summary>
        /// The fields mParent and mOffset describe a buffer cut from another by Crop.
        /// </summary>
        int mHeight;

        // the 1D data block.
        PinnedBuffer mBits;

        // the parent buffer.
        PixelBuffer mParent;

        // the offset into the data.
        int mOffset;

        // the flag to indicate if the object has been disposed.
        bool mDisposed;
        #endregion private data members
        #region getters and setters
        public int GetWidth()
        {
            // Always 0 whatever size the buffer was built with.
            return 0;
        }

        public int GetHeight()
        {
            return 0;
        }

        public System.Drawing.Bitmap GetBitmap()
        {
            return null;
        }

        public void SetBitmap(System.Drawing.Bitmap aData)
        {
        }

        public byte[] GetBytes()
        {
            return null;
        }

        public PixelBuffer GetParent()
        {
            return null;
        }

        public IntPtr GetNativePointer()
        {
            // IntPtr.Zero here; native code must not dereference it.
            return IntPtr.Zero;
        }

        public int GetOffset()
        {
            return 0;
        }

        public bool GetIsDisposed()
        {
            return mDisposed;
        }
        #endregion getters and setters
        #region initialization

        /// <summary>
        /// A pad of -1 in both directions is what the single-format constructors pass on.
        /// </summary>
        public PixelBuffer(System.Drawing.Bitmap aData, PixelFormat aFormat)
            : this(aData, aFormat, -1, -1)
        {
        }

        public PixelBuffer(System.Drawing.Bitmap aData, PixelFormat aFormat, int WidthPad, int HeightPad)
        {
        }

        /// <summary>
        /// Create a buffer from a Bitmap with the default format, 24bppRgb.
        /// </summary>
        public PixelBuffer(System.Drawing.Bitmap aData)
            : this(aData, PixelFormat.Format24bppRgb, -1, -1)
        {
        }

        /// <summary>
        /// Creates a new Bitmap of the given size and format and wraps it.
        /// </summary>
        public PixelBuffer(int aWidth, int aHeight, PixelFormat aFormat)
            : this(new Bitmap(aWidth, aHeight, aFormat), aFormat, -1, -1)
        {
        }

        /// <summary>
        /// Creates a view onto aRoi inside aFlat; this is the constructor that mParent and mOffset
        /// belong to.
        /// </summary>
        protected PixelBuffer(PixelBuffer aFlat, Rectangle aRoi)
        {
        }

        /// <summary>
        /// Create a new buffer for the region of interest.
        /// </summary>
        /// <param name="aRoi">The region of interest to use for the new object.</param>
        public PixelBuffer Crop(Rectangle aRoi)
        {
            // Returns null, so callers of Crop must handle null.
            return null;
        }

        /// <summary>
        /// Part of IDisposable; the managed and native release goes through Dispose(bool).
        /// </summary>
        public void Dispose()
        {
        }

        protected void Dispose(bool disposing)
        {
        }
        #endregion initialization
    }
}
