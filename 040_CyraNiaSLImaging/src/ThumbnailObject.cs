using CyraNia.SL.Imaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Windows.Interop;

namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// Class for thumbnail properties
    /// </summary>
    public class ThumbnailObject : IDisposable
    {
        #region private fields

        /// <summary>
        /// The thumbnail element
        /// </summary>
        private Thumbnail _thumbnail;

        /// <summary>
        /// The byte array of image
        /// </summary>
        private byte[] _imageByteArray;

        /// <summary>
        /// The hit positions X-axis and Y-axis
        /// </summary>
        private Point _hitPosition;

        /// <summary>
        /// Boolean value to check if image is selected or not
        /// </summary>
        private bool _isCurrentlySelected;

        #endregion private fields

        /// <summary>
        /// A thumbnail object for a thumbnail placed at the given point.
        /// </summary>
        internal ThumbnailObject(Thumbnail thumbnail, Point thumbnailPoint)
        {
            _thumbnail = thumbnail;
            _hitPosition = thumbnailPoint;
        }

        #region Methods
        /// <summary>
        /// Gets or sets the current thumbnail object.
        /// </summary>
        /// <value>The thumbnail.</value>
        internal Thumbnail Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                _thumbnail = value;
            }
        }

        /// <summary> 
        /// Gets or sets the byte array of current image.
        /// </summary> 
        /// <value>The image byte array.</value>
        internal byte[] ImageByteArray
        {
            get
            {
                return _imageByteArray;
            }
            set
            {
                _imageByteArray = value;
            }
        }

        /// <summary> 
        /// Gets or sets the hit position .
        /// </summary> 
        /// <value>The hit position.</value>
        internal Point ThumbnailPoint
        {
            get
            {
                return _hitPosition;
            }
            set
            {
                _hitPosition = value;
            }
        }

        internal bool ThumbnailIsVisible
        {
            get { return _thumbnail.ThumbnailIsVisible; }
            set { _thumbnail.ThumbnailIsVisible = value; }
        }

        internal bool IsCurrentlySelected
        {
            get
            {
                return _isCurrentlySelected;
            }
            set
            {
                _isCurrentlySelected = value;
            }
        }

        /// <summary>
        /// Returns -1 when no thumbnail is attached, which matches Thumbnail's own default index.
        /// </summary>
        public int ThumbnailIndex
        {
            get
            {
                if (this.Thumbnail != null)
                {
                    return this.Thumbnail.ThumbnailIndex;
                }

                return -1;
            }
        }

        public string ThumbnailFileName
        {
            get
            {
                if (this.Thumbnail != null)
                {
                    return this.Thumbnail.ThumbnailFileName;
                }

                return null;
            }
        }

        /// <summary>
        /// Without an attached thumbnail the getter returns null and a set is silently dropped.
        /// </summary>
        public string ThumbnailCaption
        {
            get
            {
                if (this.Thumbnail != null)
                {
                    return this.Thumbnail.ThumbnailCaptionText;
                }

                return null;
            }
            set
            {
                if (this.Thumbnail != null)
                {
                    this.Thumbnail.ThumbnailCaptionText = value;
                }
            }
        }

        /// <summary>
        /// Requires an attached thumbnail; with none, this throws. The hit position becomes the
        /// top-left margin, which ContainsPoint then uses as the origin: a hit at (30,40) gives
        /// Margin (30,40,0,0).
        /// </summary>
        internal void SetThumbnailPoint()
        {
            var startPosition = ThumbnailPoint;

            _thumbnail.Margin = new Thickness(startPosition.X, startPosition.Y, 0, 0);

            _thumbnail.HitPosition = ThumbnailPoint;
        }

        #endregion Methods
        #region IDisposable Members

        /// <summary>
        /// The thumbnail is disposed and detached, so calling Dispose again skips it and does not
        /// dispose it twice.
        /// </summary>
        public void Dispose()
        {
            if (this.Thumbnail != null)
            {
                this.Thumbnail.Dispose();
                this.Thumbnail = null;
            }

            if (this.ImageByteArray != null)
            {
                this.ImageByteArray = null;
            }
        }

        #endregion
    }
}
