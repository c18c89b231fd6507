using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace CyraNia.WPF.Imaging
{
    // The helper types ImgEdit names and the first commit lacks (written from ImgEdit's callers;
    // SelectionEventArgs and ICImageOutline as the Silverlight ImgEdit, 038, has them).

    /// <summary>
    /// A selection on the image, in image pixels: its start point and its size.
    /// </summary>
    public class SelectionEventArgs : System.EventArgs, IDisposable
    {
        private Point mStartSelectionLocation = new Point(0.0, 0.0);
        private Size mSelectionSize = new Size(0.0, 0.0);

        public SelectionEventArgs(Point StartSelectionLocation)
        {
            this.mStartSelectionLocation = StartSelectionLocation;
        }

        public SelectionEventArgs(Point StartSelectionLocation, Size SelectionSize)
        {
            this.mStartSelectionLocation = StartSelectionLocation;
            this.mSelectionSize = SelectionSize;
        }

        public Point StartSelectionLocation
        {
            get { return this.mStartSelectionLocation; }
            set { this.mStartSelectionLocation = value; }
        }

        public Size SelectionSize
        {
            get { return this.mSelectionSize; }
            set { this.mSelectionSize = value; }
        }

        public Point EndSelectionLocation
        {
            get { return new Point(this.mStartSelectionLocation.X + this.mSelectionSize.Width, this.mStartSelectionLocation.Y + this.mSelectionSize.Height); }
        }

        /// <summary>
        /// The selection as the engine takes it: a pixel rectangle, rounded to whole pixels.
        /// </summary>
        public System.Drawing.Rectangle SelectionRectangle
        {
            get { return GetSelectedRegion(); }
        }

        public System.Drawing.Rectangle GetSelectedRegion()
        {
            return new System.Drawing.Rectangle((int)Math.Round(this.mStartSelectionLocation.X), (int)Math.Round(this.mStartSelectionLocation.Y),
                (int)Math.Round(this.mSelectionSize.Width), (int)Math.Round(this.mSelectionSize.Height));
        }

        public void Dispose()
        {
            this.mStartSelectionLocation = new Point(0.0, 0.0);
            this.mSelectionSize = new Size(0.0, 0.0);
        }
    }

    /// <summary>
    /// The displayed image's area in the control: its location and size.
    /// </summary>
    internal class ImageArea
    {
        private Point mLocation;
        private Size mSize;

        public ImageArea(Point Location, Size Size)
        {
            this.mLocation = Location;
            this.mSize = Size;
        }

        public Point Location { get { return this.mLocation; } set { this.mLocation = value; } }

        public Size Size { get { return this.mSize; } set { this.mSize = value; } }
    }

    /// <summary>
    /// The user interface animations of one ImgEdit; it holds its owner until disposed.
    /// </summary>
    internal class ImageAnimator : IDisposable
    {
        private ImgEdit mOwner;

        public ImageAnimator(ImgEdit Owner)
        {
            this.mOwner = Owner;
        }

        public void Dispose()
        {
            this.mOwner = null;
        }
    }

    /// <summary>
    /// One entry of a PDF outline: its title, its target page and its sub-entries.
    /// </summary>
    public class ICImageOutline : IDisposable
    {
        private string m_Title;
        private int m_Count;
        private ICOutlinePage m_Page;
        private List<ICImageOutline> m_Item = new List<ICImageOutline>();

        public string Title { get { return m_Title; } set { m_Title = value; } }

        public int Count { get { return m_Count; } set { m_Count = value; } }

        public ICOutlinePage DestinationPage { get { return m_Page; } set { m_Page = value; } }

        public List<ICImageOutline> Items { get { return m_Item; } set { m_Item = value; } }

        public void Dispose()
        {
            if (m_Item != null)
            {
                m_Item.Clear();
                m_Item = null;
            }
        }
    }

    /// <summary>
    /// The loaded image file's properties for a property grid.
    /// </summary>
    public class ImageProperties : IDisposable
    {
        private string mImageFilePath;

        public ImageProperties(string ImageFilePath)
        {
            this.mImageFilePath = ImageFilePath;
        }

        public string ImageFilePath { get { return this.mImageFilePath; } }

        public string ImageFileDirectory { get { return Path.GetDirectoryName(this.mImageFilePath); } }

        public string ImageFileName { get { return Path.GetFileName(this.mImageFilePath); } }

        public string ImageFileExtension { get { return Path.GetExtension(this.mImageFilePath); } }

        public void Dispose()
        {
            this.mImageFilePath = null;
        }
    }

    /// <summary>
    /// What the last save handed back: the file, bytes or stream written, with the annotations and
    /// the page it came from.
    /// </summary>
    public class ImageSavedOutputEventArgs : System.EventArgs
    {
        public string OutputAnnotations { get; set; }

        public byte[] OutputByteArray { get; set; }

        public string OutputFileName { get; set; }

        public MemoryStream OutputMemoryStream { get; set; }

        public int PageCount { get; set; }

        public int PagePosition { get; set; }
    }
}
