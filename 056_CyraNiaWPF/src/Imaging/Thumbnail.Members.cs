using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// The names ImgThumbnails and ThumbnailObject give the tile's members (another build's), joined
    /// to the members of Thumbnail.cs that hold the same state, and the few the tile lacked.
    /// </summary>
    public partial class Thumbnail
    {
        private string filePath;
        private byte[] fileSource;
        private System.Windows.Point location;
        private bool useBusyIndicator;

        internal event ThumbnailClickHandler ThumbnailClick;
        internal event ThumbnailSelectionClickHandler ThumbnailSelectionClick;
        internal event ThumbnailMouseDoubleClickHandler ThumbnailMouseDoubleClick;
        internal event ThumbnailDragStartedHandler ThumbnailDragStarted;
        internal event ThumbnailMouseLeftButtonDownHandler ThumbnailMouseLeftButtonDown;
        internal event ThumbnailMouseRightButtonDownHandler ThumbnailMouseRightButtonDown;
        internal event ThumbnailMouseEnterHandler ThumbnailMouseEnter;
        internal event ThumbnailMouseLeaveHandler ThumbnailMouseLeave;

        internal delegate void ThumbnailClickHandler(object sender);
        internal delegate void ThumbnailSelectionClickHandler(object sender);
        internal delegate void ThumbnailMouseDoubleClickHandler(object sender);
        internal delegate void ThumbnailDragStartedHandler(object sender);
        internal delegate void ThumbnailMouseLeftButtonDownHandler(object sender);
        internal delegate void ThumbnailMouseRightButtonDownHandler(object sender);
        internal delegate void ThumbnailMouseEnterHandler(Thumbnail sender);
        internal delegate void ThumbnailMouseLeaveHandler(Thumbnail sender);

        private void m_ObjectLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ThumbnailMouseLeftButtonDown != null) ThumbnailMouseLeftButtonDown(this);
        }

        internal int ThumbnailIndex
        {
            get { return Index; }
            set { Index = value; }
        }
        internal int GetIndex() { return Index; }
        internal void SetIndex(int value) { Index = value; }

        internal ThumbnailObject RealThumbnail
        {
            get { return ThumbnailItem; }
            set { ThumbnailItem = value; }
        }

        internal string ThumbnailCaption
        {
            get { return Caption; }
            set { Caption = value; }
        }
        internal string GetCaption() { return Caption; }
        internal void SetCaption(string value) { Caption = value; }

        /// <summary>
        /// The file the thumbnail shows (file and directory thumbnails).
        /// </summary>
        internal string ThumbnailFilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        internal string GetFilePath() { return filePath; }

        /// <summary>
        /// The image bytes the thumbnail shows (byte-array thumbnails).
        /// </summary>
        internal byte[] ThumbnailFileSource
        {
            get { return fileSource; }
            set { fileSource = value; }
        }
        internal byte[] GetFileSource() { return fileSource; }

        /// <summary>
        /// The place in the container's grid that ThumbnailObject.UpdateLocation gave the tile.
        /// </summary>
        internal System.Windows.Point Position
        {
            get { return location; }
        }
        internal void SetLocation(System.Windows.Point value) { location = value; }

        internal ImageSource ThumbnailImageSource
        {
            get { return partImage != null ? partImage.Source : null; }
            set { if (partImage != null) partImage.Source = value; }
        }

        /// <summary>
        /// LoadIcon marks the tile dropped once its image shows.
        /// </summary>
        internal bool IsThumbnailLoaded
        {
            get { return IsDropped; }
            set { IsDropped = value; }
        }

        /// <summary>
        /// A drop target while dragging is shown as the highlighted tile.
        /// </summary>
        internal bool IsDragOver
        {
            get { return IsHighlighted; }
            set { IsHighlighted = value; }
        }

        /// <summary>
        /// While set, the tile shows the wait cursor.
        /// </summary>
        internal bool UseBusyIndicator
        {
            get { return useBusyIndicator; }
            set
            {
                useBusyIndicator = value;
                Cursor = value ? Cursors.Wait : null;
            }
        }
    }
}
