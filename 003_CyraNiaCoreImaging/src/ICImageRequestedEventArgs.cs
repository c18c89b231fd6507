/*
 * Event data that carries one image, as a byte array or a Bitmap, along with two flags that event
 * code can read or set.
 */
using System;

using System.Drawing;

namespace CyraNia.Core.Imaging
{
    public class ICImageRequestedEventArgs : EventArgs
    {
        private byte[] ImageByteArray_ = null;
        private Bitmap ImageBitmap_ = null;

        /// <summary>
        /// Nullable so that a flag nobody set stays null and can be told apart from an explicit
        /// false.
        /// </summary>
        private bool? IsBlankPage_ = null;
        private bool? IsRequestFinished_ = null;
        
        public byte[] ImageByteArray
        {
            get { return ImageByteArray_; }
            set { ImageByteArray_ = value; }
        }

        public Bitmap ImageBitmap
        {
            get { return ImageBitmap_; }
            set { ImageBitmap_ = value; }
        }

        public bool? IsBlankPage
        {
            get { return IsBlankPage_; }
            set { IsBlankPage_ = value; }
        }

        public bool? IsRequestFinished
        {
            get { return IsRequestFinished_; }
            set { IsRequestFinished_ = value; }
        }
    }
}
