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

        // The visible part of the canvas (canvas pixels) a selection drag may reach.
        public double getBaseLeft() { return this.mLocation.X; }
        public void setBaseLeft(double value) { this.mLocation.X = value; }
        public double getBaseTop() { return this.mLocation.Y; }
        public void setBaseTop(double value) { this.mLocation.Y = value; }
        public double getBaseWidth() { return this.mSize.Width; }
        public void setBaseWidth(double value) { this.mSize.Width = Math.Max(0, value); }
        public double getBaseHeight() { return this.mSize.Height; }
        public void setBaseHeight(double value) { this.mSize.Height = Math.Max(0, value); }
    }

    /// <summary>
    /// The user interface animations of one ImgEdit; it holds its owner until disposed.
    /// </summary>
    /// <summary>
    /// Draws ImgEdit's overlays (the text selection's word rectangles) on its image canvas.
    /// </summary>
    internal class ImageAnimator : IDisposable
    {
        private ImgEdit mOwner;
        private Dictionary<ImageRectangle, System.Windows.Shapes.Rectangle> mShapes = new Dictionary<ImageRectangle, System.Windows.Shapes.Rectangle>();

        public ImageAnimator(ImgEdit Owner)
        {
            this.mOwner = Owner;
        }

        public void Add(ImageRectangle Item)
        {
            ImageShapeObject shape = Item.ShapeObject;
            double zoom = this.mOwner.GetImageZoom;
            System.Windows.Shapes.Rectangle view = new System.Windows.Shapes.Rectangle();
            view.Width = shape.Width * zoom;
            view.Height = shape.Height * zoom;
            view.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(shape.BackAlpha, shape.FillColor.R, shape.FillColor.G, shape.FillColor.B));
            view.Stroke = new System.Windows.Media.SolidColorBrush(shape.SelectColor);
            view.StrokeThickness = shape.SelectStroke;
            view.Visibility = shape.Visible ? Visibility.Visible : Visibility.Hidden;
            view.IsHitTestVisible = false;
            System.Windows.Controls.Canvas.SetLeft(view, shape.X * zoom);
            System.Windows.Controls.Canvas.SetTop(view, shape.Y * zoom);
            this.Remove(Item);
            this.mShapes[Item] = view;
            if (this.mOwner.ImageEditCanvas != null)
                this.mOwner.ImageEditCanvas.Children.Add(view);
        }

        public void Remove(ImageRectangle Item)
        {
            System.Windows.Shapes.Rectangle view;
            if (Item != null && this.mShapes.TryGetValue(Item, out view))
            {
                if (this.mOwner.ImageEditCanvas != null)
                    this.mOwner.ImageEditCanvas.Children.Remove(view);
                this.mShapes.Remove(Item);
            }
        }

        public void Add(ImageHistoryAction Action)
        {
            if (Action == ImageHistoryAction.ClearSelection)
            {
                foreach (ImageRectangle item in new List<ImageRectangle>(this.mShapes.Keys))
                    this.Remove(item);
            }
        }

        public void Dispose()
        {
            this.Add(ImageHistoryAction.ClearSelection);
            this.mOwner = null;
        }
    }

    internal enum ImageHistoryAction
    {
        ClearSelection
    }

    /// <summary>
    /// A rectangle overlay in image pixels, drawn by ImgEdit's ImageAnimator.
    /// </summary>
    internal class ImageRectangle
    {
        private ImageShapeObject mShapeObject = new ImageShapeObject();

        public ImageShapeObject ShapeObject { get { return this.mShapeObject; } }
    }

    internal class ImageShapeObject
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public byte BackAlpha { get; set; }
        public System.Windows.Media.Color FillColor { get; set; }
        public bool Visible { get; set; }
        public double SelectStroke { get; set; }
        public System.Windows.Media.Color SelectColor { get; set; }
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
    /// <summary>
    /// The loaded image file's properties, read from the image manager.
    /// </summary>
    public class ImageProperties : IDisposable
    {
        private CyraNia.Imaging.ICImageManager mImageManager;

        public ImageProperties(CyraNia.Imaging.ICImageManager ImageManager)
        {
            this.mImageManager = ImageManager;
        }

        internal void SetImgEdit(CyraNia.Imaging.ICImageManager ImageManager)
        {
            this.mImageManager = ImageManager;
        }

        public string ImageFilePath { get { return this.mImageManager.ImageFilePath; } }

        public string ImageFileDirectory { get { return Path.GetDirectoryName(this.ImageFilePath); } }

        public string ImageFileName { get { return Path.GetFileName(this.ImageFilePath); } }

        public string ImageFileExtension { get { return Path.GetExtension(this.ImageFilePath); } }

        public CyraNia.WPF.ImgEdit.ICImageOutputFormat ImageFormat { get { return (CyraNia.WPF.ImgEdit.ICImageOutputFormat)(int)this.mImageManager.ImageFileFormat; } }

        public int PageCount { get { return this.mImageManager.PageCount; } }

        public void Dispose()
        {
            this.mImageManager = null;
        }
    }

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
