using System;
using System.Windows;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// The names and constructors ImgThumbnails gives the thumbnail object (another build's),
    /// joined to the members of ThumbnailObject.cs, and the load and view state it keeps.
    /// </summary>
    public partial class ThumbnailObject
    {
        private bool isVisible;
        private int loadState;

        /// <summary>
        /// A page thumbnail: its tile and place.
        /// </summary>
        internal ThumbnailObject(Thumbnail thumbnail, Point location)
            : this()
        {
            SetThumbnail(thumbnail);
            SetLocation(location);
        }

        /// <summary>
        /// The thumbnail of a file; the tile holds the path until the control gives it its own.
        /// </summary>
        internal ThumbnailObject(string filePath)
            : this(new Thumbnail(), new Point())
        {
            GetThumbnail().ThumbnailFilePath = filePath;
        }

        /// <summary>
        /// The thumbnail of image bytes; the tile holds them until the control gives it its own.
        /// </summary>
        internal ThumbnailObject(byte[] fileSource)
            : this(new Thumbnail(), new Point())
        {
            GetThumbnail().ThumbnailFileSource = fileSource;
        }

        internal Thumbnail Thumbnail
        {
            get { return GetThumbnail(); }
            set { SetThumbnail(value); }
        }

        internal Point ThumbnailLocation
        {
            get { return GetLocation(); }
            set { SetLocation(value); }
        }

        internal void PositionThumbnail()
        {
            UpdateLocation();
        }

        internal string Id
        {
            get { return GetKey(); }
        }

        /// <summary>
        /// Whether the tile was in the scroll viewer's view at the last visibility pass.
        /// </summary>
        internal bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        /// <summary>
        /// 0 until the thumbnail is queued for loading, 1 once queued.
        /// </summary>
        internal int LoadState
        {
            get { return loadState; }
            set { loadState = value; }
        }

        internal bool IsDragOver
        {
            get { return GetThumbnail() != null && GetThumbnail().IsDragOver; }
        }
    }
}
