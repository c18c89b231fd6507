#region Using_Directives
using System;
using System.Collections.Generic;
using System.Media;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Input;
using CyraNia.Environment;
using CyraNia.Shared;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Utilities;
#endregion
#region ImgEdit Type File
//
// CyraNia.WPF.ImgEdit
//
// This module defines objects relating to the ImgEdit control.
//
#region ImgEditCodeStart
namespace CyraNia.WPF.Imaging
{
    #region ImgEdit Member
    /// <summary>
    /// Imaging editing control.
    /// 
    /// Features:
    /// Selections: None, Custom, Pan, Zoom, Crop
    /// 
    /// </summary>
    public partial class ImgEdit : Control, IDisposable
    {
        #region Events
        /// <summary>
        /// Occurs every time one error is raised.
        /// </summary>
        [Category("ImgEdit")]
        [Description("Occurs every time one error is raised.")]
        public event ErrorOccurredEventHandler ErrorOccurred;
        /// <summary>
        /// Occurs in every processed item long work.
        /// </summary>
        [Category("ImgEdit")]
        [Description("Occurs in every processed item long work.")]
        public event WorkingProgressEventHandler WorkingProgress;
        /// <summary>
        /// Occurs in every start process long work.
        /// </summary>
        [Category("ImgEdit")]
        [Description("Occurs in every start process long work.")]
        public event WorkingStartedEventHandler WorkingStarted;
        /// <summary>
        /// Occurs in every finished process long work.
        /// </summary>
        [Category("ImgEdit")]
        [Description("Occurs in every finished process long work.")]
        public event WorkingFinishedEventHandler WorkingFinished;
        /// <summary>
        /// Occurs in every completed page text selection.
        /// </summary>
        [Category("ImgEdit")]
        [Description("Occurs in every completed page text selection.")]
        public event TextSelectionCompletedEventHandler TextSelectionCompleted;
        #endregion
        #region Methods
        /// <summary>
        /// Shorthand for a full redraw that also reloads the bitmap source.
        /// </summary>
        internal void DisplayImage() { DisplayImage(true); }
        /// <summary>
        /// With refreshBitmap false only sizes and scroll offsets change and the current Source
        /// stays. With true the source is rebuilt, the selection rectangle is placed again and the
        /// page annotations are redrawn.
        /// </summary>
        internal void DisplayImage(bool refreshBitmap)
        {
            // Draws only when an image is loaded and the control is either in processing mode or
            // showing a camera frame. In every other case the bitmap is hidden and its source is
            // cleared.
            if (isBitmapLoaded() && (isInImageProcessingMode || (this.CameraOutputManager != null && CameraOutputManager.IsCameraFrame)))
            {
                if (ImageBitmap != null) { ImageBitmap.Visibility = Visibility.Visible; };
                if (LicenseInstance.LicensePresent == false || LicenseInstance.Products.Contains("PRODUCT-CODE") == false)
                {
                    if (UnlicenseTextBlock != null) { UnlicenseTextBlock.Visibility = Visibility.Collapsed; }
                }
                ImageSource imgSource = null;
                MemoryStream pageImageStream = null;
                // Calculate the actual size the image should display at the current zoom
                // without resizing the image to the actual size.
                CurrentWidth = Convert.ToInt32(GetCurrentImageSize().Width * CurrentZoom);
                CurrentHeight = Convert.ToInt32(GetCurrentImageSize().Height * CurrentZoom);
                // This is a zoom operation build load the image into the control.
                if (refreshBitmap)
                {
                    // A preset CurrentImageBitmap takes priority over decoding the page stream.
                    if (CurrentImageBitmap != null)
                    {
                        imgSource = CurrentImageBitmap;
                    }
                    else
                    {
                        // currentPageNumber must index an existing page here, because this line
                        // does no bounds check.
                        pageImageStream = new MemoryStream(ICImage.ICImage.ImagePages[currentPageNumber].PageStream);
                        BitmapImage bi1 = new BitmapImage();
                        bi1.BeginInit();
                        // if the page is a large document use load it in a resized format.
                        if (CurrentHeight < GetCurrentImageSize().Height) { bi1.DecodePixelHeight = CurrentHeight; }
                        // OnLoad reads the whole stream during EndInit, so the stream can be
                        // closed further down without losing the image.
                        bi1.CacheOption = BitmapCacheOption.OnLoad;
                        bi1.StreamSource = pageImageStream;
                        bi1.EndInit();
                        imgSource = bi1;
                    }
                }
                // Set bitmap size parameters.
                ImageBitmap.Width = CurrentWidth;
                ImageBitmap.Height = CurrentHeight;
                // A border is added only when its colour is visible, and the bitmap element grows
                // to make room for it.
                if (ImageBorderColor != System.Windows.Media.Colors.Transparent)
                {
                    ImageBitmap.BorderThickness = new Thickness(1);
                    ImageBitmap.Width = ImageBitmap.Width + (ImageBitmap.BorderThickness.Top * 4);
                    ImageBitmap.Height = ImageBitmap.Height + (ImageBitmap.BorderThickness.Top * 4);
                }
                ImageBitmap.BorderBrush = new SolidColorBrush(ImageBorderColor);
                CanvasImageBitmap.Width = CurrentWidth;
                CanvasImageBitmap.Height = CurrentHeight;
                DisplayImageCanvas.Width = CurrentWidth;
                DisplayImageCanvas.Height = CurrentHeight;

                // Keeps the same relative scroll position after a size change. For example, offset
                // 300 in an extent of 1200, with a new width of 2400, moves to 600. A zero offset
                // is left alone because it stays zero anyway.
                if (scrollViewer.HorizontalOffset > 0) { scrollViewer.ScrollToHorizontalOffset(((scrollViewer.HorizontalOffset * CurrentWidth) / scrollViewer.ExtentWidth)); };
                if (scrollViewer.VerticalOffset > 0) { scrollViewer.ScrollToVerticalOffset(((scrollViewer.VerticalOffset * CurrentHeight) / scrollViewer.ExtentHeight)); };

                if (refreshBitmap)
                {
                    // The stream is closed only after the source is assigned. The OnLoad cache
                    // already holds the pixels at this point.
                    DisplayImageCanvas.Source = imgSource;
                    // Clear out temps.
                    imgSource = null;
                    if (pageImageStream != null)
                    {
                        pageImageStream.Close();
                        pageImageStream.Dispose();
                        pageImageStream = null;
                    }
                    #region SelectionView
                    // Because we are resetting the selection we need to set the selection rectangle again if we have a drawn selection.
                    if (SelectionView != null)
                    {
                        // The selection is stored in image coordinates without zoom, so it is
                        // multiplied by the zoom to place it on the canvas.
                        Point startSelectionPoint = currentSelectionEventArgs.StartSelectionLocation;
                        startSelectionPoint.X = startSelectionPoint.X * CurrentZoom;
                        startSelectionPoint.Y = startSelectionPoint.Y * CurrentZoom;
                        Size selectionSize = currentSelectionEventArgs.SelectionSize;
                        Canvas.SetLeft(SelectionView, startSelectionPoint.X);
                        Canvas.SetTop(SelectionView, startSelectionPoint.Y);
                        SelectionView.Width = currentSelectionEventArgs.SelectionSize.Width * CurrentZoom;
                        SelectionView.Height = currentSelectionEventArgs.SelectionSize.Height * CurrentZoom;
                    }
                    #endregion
                    #region Display Page Annotations
                    // Because we are refreshing the image we need to recreate the image annotation overlays
                    // since the control can be used for processing multipages we need to displayed they
                    // annotations at the correct time.
                    if ((this.CameraOutputManager != null && CameraOutputManager.IsCameraFrame == true) || Image_DisplaySelectedPageAnnotations == null)
                    {
                    }
                    else
                    {
                        Image_DisplaySelectedPageAnnotations(this);
                    }
                    #endregion
                }
            }
            else
            {
                // No image to show, so hide the bitmap and drop its source.
                if (ImageBitmap != null) { ImageBitmap.Visibility = Visibility.Collapsed; }
                if (DisplayImageCanvas != null) { DisplayImageCanvas.Source = null; };
            }
        }
        #endregion
        #region Functions
        /// <summary>
        /// Puts the control back to its defaults when a new image loads. This covers processing
        /// mode, page counters, output, encoder, FTP and PDF settings, and the selection.
        /// </summary>
        internal void ClearImgEditProperties()
        {
            #region Properties
            this.ClearValue(ImageFilePathProperty);
            #endregion
            #region Functions
            isInImageProcessingMode = false;
            currentImagePagesCount = 0;
            currentPageNumber = 0;
            imageFitMode = ICImageFit.BestFit;
            pagePaperSizePropertyData = null;
            pagePropertyData = null;
            pageMetaDataPropertyData = null;
            isUnicodeEncodingEnabled = false;
            currentSelectionEventArgs = new SelectionEventArgs(new System.Windows.Point(0.0, 0.0), new System.Windows.Size(0.0, 0.0));
            hasSelection = false;
            ftpSettings = new ICFTPSettings();
            bbFTPClient = null;
            outputFormat = ICImageOutputFormat.DEFAULT;
            outputCompression = ICPritaRiaression.DEFAULT;
            savePageOptions = ICImageSavePageOptions.All;
            savePageNumberSelection = new List<int>();
            // Default JPEG quality is 100.
            jpegCompressionQuality = 100;
            jpgImageFlags = ICJPEGImageFlags.JPEGQUALITY;
            pngImageFlags = ICPNGImageFlags.DEFAULT;
            showEncoderOptions = false;
            saveTextWithPDFOutput = false;
            pdfOutputSecurity = new ICPDFSecurity();
            disableInterrupt = false;
            outputType = ICImageOutputType.File;
            enableGsEngine = false;
            CurrentCaptureArea = new System.Drawing.Size();
            #endregion
            #region Fields
            if (CurrentImageBitmap != null) { CurrentImageBitmap = null; }
            // CurrentImage is closed and disposed before its reference is dropped.
            if (CurrentImage != null) { CurrentImage.Close(); CurrentImage.Dispose(); CurrentImage = null; };
            #endregion
        }
        /// <summary>
        /// Resets selection and mouse state. clearImage also removes the displayed image.
        /// </summary>
        internal void ClearImagePreferences(bool clearImage)
        {
            commonFTP_clearSettings();
            // HandPan mode survives a reset. Every other mode goes back to None with the arrow
            // cursor.
            switch (enableSelectionType)
            {
                case CyraNia.WPF.ImgEdit.ICSelectionType.HandPan:
                    break;
                default:
                    enableSelectionType = CyraNia.WPF.ImgEdit.ICSelectionType.None;
                    if (DisplayImageCanvas != null) { DisplayImageCanvas.Cursor = System.Windows.Input.Cursors.Arrow; };
                    break;
            }
            allowReselection = false;
            selectionEventPointData = null;
            ClearSelectionRectangle();
            if (clearImage) { ClearImage(); };

            // -1 marks these points as unset.
            if (ImageCurrentPoint != -1) { ImageCurrentPoint = -1; };
            if (ImageOriginPoint != -1) { ImageOriginPoint = -1; };
            if (SelectionOriginPoint != -1) { SelectionOriginPoint = -1; };
            if (SelectionCurrentPoint != -1) { SelectionCurrentPoint = -1; };
            // The device timer is cleared and then released, so the next use has to create a new
            // one.
            if (deviceTimer != null)
            {
                deviceTimer.Clear();
                deviceTimer = null;
            }
        }
        /// <summary>
        /// Returns true if the control contains an image.
        /// </summary>
        internal Boolean isBitmapLoaded()
        {
            // A preset CurrentImageBitmap counts as loaded even when no ICImage pages exist.
            if (CurrentImageBitmap != null) return true;
            if (ICImage == null) { return false; }
            if (ICImage.ICImage == null) { return false; }
            if (ICImage.ICImage.ImagePages == null) { return false; }
            if (ICImage.ICImage.ImagePagesCount == 0) { return false; }
            return true;
        }
        /// <summary>
        /// A page number is valid only when it lies below both ImagePagesCount and
        /// ImagePages.Count, and the page entry is not null.
        /// </summary>
        internal Boolean isPageNumberValid(int pageNumber)
        {
            if (ICImage == null) { return false; };
            if (ICImage.ICImage == null) { return false; };
            if (ICImage.ICImage.ImagePages == null) { return false; };
            if (ICImage.ICImage.ImagePagesCount == 0) { return false; };
            if (pageNumber < 0) { return false; };
            if (pageNumber >= ICImage.ICImage.ImagePagesCount) { return false; };
            if (pageNumber >= ICImage.ICImage.ImagePages.Count) { return false; };
            if (ICImage.ICImage.ImagePages[pageNumber] == null) { return false; };
            return true;
        }
        // Simple function that determins if the image py value is bigger than the mainscroll viewer ActualHeight.
        internal Boolean imageHeightBiggerThanView()
        {
            Double _viewHeight = this.scrollViewer.ActualHeight;
            return (GetCurrentImageSize().Height * CurrentZoom) > _viewHeight;
        }
        // Simple function that determins if the image width value is bigger than the mainscroll viewer ActualWidth.
        internal Boolean imageWidthBiggerThanView()
        {
            Double _viewWidth = this.scrollViewer.ActualWidth;
            return (GetCurrentImageSize().Width * CurrentZoom) > _viewWidth;
        }
        // Detects if the Image is greater than the viewing area to
        // determine if the picturebox has been resized to the image.
        internal Boolean imageReSize_Height()
        {
            Double _viewHeight = this.scrollViewer.ActualHeight;
            return DisplayImageCanvas.ActualHeight > _viewHeight;
        }
        // Detects if the Image is greater than the viewing area to
        // determine if the picturebox has been resized to the image.
        internal Boolean imageReSize_Width()
        {
            Double _viewWidth = this.scrollViewer.ActualWidth;
            return DisplayImageCanvas.ActualWidth > _viewWidth;
        }
        /// <summary>
        /// Recomputes the page count. The page property objects are created once and then bound
        /// again to the current page each time this runs.
        /// </summary>
        internal void PrepareICImageObject()
        {
            if (isBitmapLoaded() == true)
            {
                currentImagePagesCount = ICImage.ICImage.ImagePagesCount;
                if (ICImage != null) { imagePropertyData = new ImageProperties(ICImage); };
                imagePropertyData.SetImgEdit(ICImage);
                if (pagePropertyData == null) { pagePropertyData = new PageProperties(ICImage, currentPageNumber); };
                pagePropertyData.SetImgEdit(ICImage, currentPageNumber);
                if (pageMetaDataPropertyData == null) { pageMetaDataPropertyData = new PageMetadata(ICImage, currentPageNumber); };
                pageMetaDataPropertyData.SetImgEdit(ICImage, currentPageNumber);
                if (pagePaperSizePropertyData == null) { pagePaperSizePropertyData = new PagePaperSize(ICImage, currentPageNumber); };
                pagePaperSizePropertyData.SetImgEdit(ICImage, currentPageNumber);
            }
        }
        /// <summary>
        /// Keeps a point inside the visible area recorded on mouse down. An axis is checked only
        /// when the canvas is larger than the viewport on that axis. With no canvasPanel every
        /// point passes.
        /// </summary>
        Boolean IsPointValidOnView(Point location)
        {
            if (canvasPanel == null) { return true; };
            if (this.DisplayImageCanvas.ActualWidth > this.scrollViewer.ActualWidth)
            {
                if (location.X < canvasPanel.getBaseLeft())
                {
                    return false;
                }
                if (location.X > canvasPanel.getBaseWidth())
                {
                    return false;
                }
            }
            if (DisplayImageCanvas.ActualHeight > this.scrollViewer.ActualHeight)
            {
                if (location.Y < canvasPanel.getBaseTop())
                {
                    return false;
                }
                if (location.Y > canvasPanel.getBaseHeight())
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Clamps a point in image coordinates to between 0 and the image size. For example, x -3
        /// becomes 0, and 2105 on a 2000 wide image becomes 2000. Nothing is clamped when no image
        /// is loaded.
        /// </summary>
        System.Windows.Point FixMouseEventPointToBitmapBoundaries(System.Windows.Point currentLocation)
        {
            System.Drawing.Size actualDisplayedImageSize;
            if (isBitmapLoaded() == true)
            {
                if (currentLocation.X < 0) { currentLocation.X = 0; };
                if (currentLocation.Y < 0) { currentLocation.Y = 0; };
                if (currentLocation.X > (actualDisplayedImageSize = GetCurrentImageSize()).Width) { currentLocation.X = actualDisplayedImageSize.Width; };
                if (currentLocation.Y > (actualDisplayedImageSize = GetCurrentImageSize()).Height) { currentLocation.Y = actualDisplayedImageSize.Height; };
            };
            return currentLocation;
        }
        #endregion
        #region Events
        #region DisplayImageCanvas Events
        void DisplayImageCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A new drag starts only when there is no selection yet, or when reselection is
            // allowed.
            if (hasSelection == false || allowReselection == true)
            {
                currentSelectionEventArgs = new SelectionEventArgs(new System.Windows.Point(0.0, 0.0), new System.Windows.Size(0.0, 0.0));
                // The allowed area is the visible viewport in canvas coordinates. For example,
                // horizontal offset 400 with viewport width 800 gives 400 to 1200.
                canvasPanel.setBaseLeft(scrollViewer.HorizontalOffset);
                canvasPanel.setBaseWidth(canvasPanel.getBaseLeft() + scrollViewer.ViewportWidth);
                canvasPanel.setBaseTop(scrollViewer.VerticalOffset);
                canvasPanel.setBaseHeight(canvasPanel.getBaseTop() + scrollViewer.ViewportHeight);
                RectangleOriginPoint = e.GetPosition(CanvasImageBitmap);
                if (IsPointValidOnView(RectangleOriginPoint) == true)
                {
                    Size tempStartSelectionSize = new Size(Math.Abs(RectangleOriginPoint.X - RectangleOriginPoint.X) / CurrentZoom, Math.Abs(RectangleOriginPoint.Y - RectangleOriginPoint.Y) / CurrentZoom);
                    Point tempStartSelectionLocation = new Point(Math.Min(RectangleOriginPoint.X, RectangleOriginPoint.X) / CurrentZoom, Math.Min(RectangleOriginPoint.Y, RectangleOriginPoint.Y) / CurrentZoom);
                    // The origin is kept in canvas pixels in RectangleOriginPoint, while the event
                    // args hold it divided by zoom, which is image coordinates.
                    currentSelectionEventArgs.StartSelectionLocation = new Point(RectangleOriginPoint.X / CurrentZoom, RectangleOriginPoint.Y / CurrentZoom);
                    currentSelectionEventArgs.SelectionSize = tempStartSelectionSize;
                    if (OnImageMouseDown != null) { OnImageMouseDown(this, currentSelectionEventArgs); };
                    // Capturing the mouse makes sure MouseUp arrives even if the pointer leaves
                    // the control.
                    this.CaptureMouse();
                    mouseIsDown = true;
                }
            }
        }
        void DisplayImageCanvas_MouseMove(System.Windows.Input.MouseEventArgs e)
        {
            Point tempPoint;
            // Updates only while the left button is held down and the pointer stays inside the
            // allowed view area.
            if (mouseIsDown == true && IsPointValidOnView((tempPoint = e.GetPosition(CanvasImageBitmap))) == true)
            {
                Point tempFinalPoint = new Point(tempPoint.X, tempPoint.Y);
                // Size is the absolute difference and location is the minimum, so a drag in any
                // direction gives a positive rectangle. For example, origin 200 and pointer 100 at
                // zoom 2 give start 50 and width 50.
                Size tempSS = new Size(Math.Abs(RectangleOriginPoint.X - tempFinalPoint.X) / CurrentZoom, Math.Abs(RectangleOriginPoint.Y - tempFinalPoint.Y) / CurrentZoom);
                Point tempPt = new Point(Math.Min(RectangleOriginPoint.X, tempFinalPoint.X) / CurrentZoom, Math.Min(RectangleOriginPoint.Y, tempFinalPoint.Y) / CurrentZoom);
                if (currentSelectionEventArgs == null) { currentSelectionEventArgs = new SelectionEventArgs(new System.Windows.Point(0.0, 0.0), new System.Windows.Size(0.0, 0.0)); };
                currentSelectionEventArgs.SelectionSize = tempSS;
                currentSelectionEventArgs.StartSelectionLocation = tempPt;
                switch (enableSelectionType)
                {
                    case CyraNia.WPF.ImgEdit.ICSelectionType.ErrorDiffuseSelection:
                    case CyraNia.WPF.ImgEdit.ICSelectionType.ZoomSelection:
                    case CyraNia.WPF.ImgEdit.ICSelectionType.CropSelection:
                    case CyraNia.WPF.ImgEdit.ICSelectionType.ClearSelection:
                    case CyraNia.WPF.ImgEdit.ICSelectionType.OCRSelection:
                        // A rectangle is drawn only for these modes, and only once both sides
                        // exceed minimumSelectionSize.
                        if (currentSelectionEventArgs.SelectionSize.Width > minimumSelectionSize & currentSelectionEventArgs.SelectionSize.Height > minimumSelectionSize)
                        {
                            AddSelectionRectangle();
                        }
                        break;
                    default:
                        break;
                }
                if (OnImageDragging != null) { OnImageDragging(this, currentSelectionEventArgs); }
            }
        }
        void DisplayImageCanvas_MouseUp(MouseButtonEventArgs e)
        {
            // Runs when a drag is active or a selection already exists.
            if (this.mouseIsDown == true | this.hasSelection == true)
            {
                // AnnotationSelection goes ahead at any size. Other modes need both sides above
                // minimumSelectionSize.
                if (enableSelectionType == CyraNia.WPF.ImgEdit.ICSelectionType.AnnotationSelection || currentSelectionEventArgs.SelectionSize.Width > minimumSelectionSize & currentSelectionEventArgs.SelectionSize.Height > minimumSelectionSize)
                {
                    switch (enableSelectionType)
                    {
                        case CyraNia.WPF.ImgEdit.ICSelectionType.ZoomSelection:
                            Canvas_ZoomSelection();
                            ClearImagePreferences(true);
                            break;
                        case CyraNia.WPF.ImgEdit.ICSelectionType.CropSelection:
                            Canvas_CropSelection();
                            ClearImagePreferences(true);
                            break;
                        case CyraNia.WPF.ImgEdit.ICSelectionType.ClearSelection:
                            Canvas_ClearSelection();
                            ClearImagePreferences(true);
                            break;
                        case CyraNia.WPF.ImgEdit.ICSelectionType.OCRSelection:
                            ImageOCR_pageSelection = ICImageOCRPageType.PageSelection;
                            // OCR output falls back to OCR.txt in the application base directory
                            // only when no path is set.
                            string _path = AppDomain.CurrentDomain.BaseDirectory + "OCR.txt";
                            if (string.IsNullOrEmpty(ImageOCR_FilePath)) { ImageOCR_FilePath = _path; }
                            ImageOCR(true);
                            ClearImagePreferences(true);
                            break;
                        case CyraNia.WPF.ImgEdit.ICSelectionType.Selection:
                            if (OnSelectionComplete != null) { OnSelectionComplete(this, currentSelectionEventArgs); }
                            DisplayImage();
                            break;

                        case CyraNia.WPF.ImgEdit.ICSelectionType.HandPan:
                        case CyraNia.WPF.ImgEdit.ICSelectionType.MagnifyingGlass:
                        case CyraNia.WPF.ImgEdit.ICSelectionType.AnnotationSelection:
                        case CyraNia.WPF.ImgEdit.ICSelectionType.TextSelection:
                        default:
                            break;
                    }
                }
                else
                {
                    // A selection that is too small is thrown away and the image is redrawn.
                    ClearImagePreferences(true);
                    DisplayImage();
                }
                if (OnSelectionComplete != null) { OnSelectionComplete(this, currentSelectionEventArgs); }
            }
            // Capture is released and the drag flag cleared on every mouse up, even when nothing
            // was handled.
            this.ReleaseMouseCapture();
            mouseIsDown = false;
        }
        void DisplayImageCanvas_MouseMoveTrackLocation(MouseEventArgs e)
        {
            Point tempPoint = e.GetPosition(CanvasImageBitmap);
            if (IsPointValidOnView(tempPoint) == true)
            {
                mouseLocation = tempPoint;
                // Converts a canvas position into whole image pixels, then clamps it to the image.
                Point fPoint = new System.Windows.Point((double)(Math.Min(tempPoint.X, tempPoint.X) / CurrentZoom).ToInt(), (double)(Math.Min(tempPoint.Y, tempPoint.Y) / CurrentZoom).ToInt());
                fPoint = FixMouseEventPointToBitmapBoundaries(fPoint);
                if (OnImageMouseMove != null) { OnImageMouseMove(this, fPoint); };
            }
        }
        void DisplayImageCanvas_MouseRightButtonDown(MouseEventArgs e)
        {
            Point tempPoint = e.GetPosition(CanvasImageBitmap);
            if (IsPointValidOnView(tempPoint) == true)
            {
                mouseLocation = tempPoint;
                Point fPoint = new System.Windows.Point((double)(Math.Min(tempPoint.X, tempPoint.X) / CurrentZoom).ToInt(), (double)(Math.Min(tempPoint.Y, tempPoint.Y) / CurrentZoom).ToInt());
                fPoint = FixMouseEventPointToBitmapBoundaries(fPoint);
                if (OnImageRightMouseDown != null) { OnImageRightMouseDown(this, fPoint); };
            }
        }
        void DisplayImageCanvas_MouseRightButtonUp(MouseEventArgs e)
        {
            Point tempPoint = e.GetPosition(CanvasImageBitmap);
            if (IsPointValidOnView(tempPoint) == true)
            {
                Point fPoint = new System.Windows.Point((double)(Math.Min(tempPoint.X, tempPoint.X) / CurrentZoom).ToInt(), (double)(Math.Min(tempPoint.Y, tempPoint.Y) / CurrentZoom).ToInt());
                fPoint = FixMouseEventPointToBitmapBoundaries(fPoint);
                if (OnImageRightMouseUp != null) { OnImageRightMouseUp(this, fPoint); };
            }
            // Resets the stored mouse location after a right click ends.
            mouseLocation = new System.Windows.Point(0.0, 0.0);
        }
        #endregion
        #region Internal Event Handlers
        /// <summary>
        /// Zooms so the selection fills the viewport. The smaller ratio is used, so the whole
        /// selection fits. For example, a viewport of 800x600 and a selection of 200x100 give
        /// min(4, 6) = 4.
        /// </summary>
        internal void Canvas_ZoomSelection()
        {
            if (isBitmapLoaded() & SelectionView != null)
            {
                // The selection origin is read before ClearImagePreferences resets the selection.
                Double x = currentSelectionEventArgs.StartSelectionLocation.X;
                Double y = currentSelectionEventArgs.StartSelectionLocation.Y;
                CurrentZoom = Math.Min(this.imageViewport.ActualWidth / currentSelectionEventArgs.SelectionSize.Width, this.imageViewport.ActualHeight / currentSelectionEventArgs.SelectionSize.Height);
                DisplayImage();
                // The layout is updated so the scroll extent matches the new size before scrolling
                // to the origin.
                scrollViewer.UpdateLayout();
                scrollViewer.ScrollToHorizontalOffset(x * CurrentZoom);
                scrollViewer.ScrollToVerticalOffset(y * CurrentZoom);
                ClearImagePreferences(true);
                // The fit mode is set to None so a later fit does not override the zoom the user
                // chose.
                imageFitMode = ICImageFit.None;
            }
        }
        internal void Canvas_CropSelection()
        {
            // Crop and clear act only on a drawn selection over a loaded image.
            if (isBitmapLoaded() & hasSelection == true) { CropImage(); }
        }
        internal void Canvas_ClearSelection()
        {
            if (isBitmapLoaded() & hasSelection == true) { ClearSelection(); }
        }
        internal void AddSelectionRectangle()
        {
            // The rectangle is created once and reused for every later drag.
            if (SelectionView == null)
            {
                SelectionView = new System.Windows.Shapes.Rectangle();
                SelectionView.SetValue(Canvas.NameProperty, "selectionBox");
                SelectionView.Stroke = new SolidColorBrush(ImageSelectionStroke);
                SelectionView.Fill = new SolidColorBrush(ImageSelectionColor);
                // In annotation mode the rectangle is fully transparent, so only the selection
                // data matters.
                if (EnableSelectionType == CyraNia.WPF.ImgEdit.ICSelectionType.AnnotationSelection)
                {
                    SelectionView.Opacity = 0.0;
                }
                else
                {
                    SelectionView.Opacity = 0.5;
                }
                CanvasImageBitmap.Children.Add(SelectionView);
            }
            Point startSelectionPoint = currentSelectionEventArgs.StartSelectionLocation;
            startSelectionPoint.X = startSelectionPoint.X * CurrentZoom;
            startSelectionPoint.Y = startSelectionPoint.Y * CurrentZoom;
            Size selectionSize = currentSelectionEventArgs.SelectionSize;
            selectionSize.Width = selectionSize.Width * CurrentZoom;
            selectionSize.Height = selectionSize.Height * CurrentZoom;
            // The rectangle is clamped to the bitmap in canvas pixels.
            if (startSelectionPoint.X <= 0) { startSelectionPoint.X = 0; };
            if (startSelectionPoint.Y <= 0) { startSelectionPoint.Y = 0; };
            if ((startSelectionPoint.X + selectionSize.Width) >= ImageBitmap.ActualWidth) { selectionSize.Width = ImageBitmap.ActualWidth - startSelectionPoint.X; };
            if ((startSelectionPoint.Y + selectionSize.Height) >= ImageBitmap.ActualHeight) { selectionSize.Height = ImageBitmap.ActualHeight - startSelectionPoint.Y; };
            SelectionView.Width = selectionSize.Width;
            SelectionView.Height = selectionSize.Height;
            Canvas.SetLeft(SelectionView, startSelectionPoint.X);
            Canvas.SetTop(SelectionView, startSelectionPoint.Y);
            // The clamped values are converted back to image coordinates, so the stored selection
            // matches the rectangle that is drawn.
            startSelectionPoint.X = startSelectionPoint.X / CurrentZoom;
            startSelectionPoint.Y = startSelectionPoint.Y / CurrentZoom;
            selectionSize.Width = selectionSize.Width / CurrentZoom;
            selectionSize.Height = selectionSize.Height / CurrentZoom;
            currentSelectionEventArgs.StartSelectionLocation = startSelectionPoint;
            currentSelectionEventArgs.SelectionSize = selectionSize;
            hasSelection = true;
            // Scrolls the view when the drag nears an edge.
            ConfigureScrollingSpeed();
        }
        /// <summary>
        /// Auto-scrolls during a drag when the pointer is near the viewport edge. It also moves the
        /// allowed area recorded on mouse down along with the view.
        /// </summary>
        internal void ConfigureScrollingSpeed()
        {
            // The viewport is treated as 5 pixels smaller on each axis.
            System.Drawing.Rectangle viewRec = new System.Drawing.Rectangle(0, 0, (Int32)(scrollViewer.ViewportWidth - 5), (Int32)(scrollViewer.ViewportHeight - 5));
            // Step size grows with zoom. For example, zoom 2 gives 50 pixels.
            Int32 pixel = (int)(25 * CurrentZoom);

            // Turns the canvas position into a position relative to the viewport.
            mouseLocation.X -= scrollViewer.HorizontalOffset;
            mouseLocation.Y -= scrollViewer.VerticalOffset;

            if (mouseLocation.X > viewRec.Width - pixel)
            {
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + pixel);
                if ((scrollViewer.HorizontalOffset + pixel + viewRec.Width) > (scrollViewer.ScrollableWidth + scrollViewer.ViewportWidth))
                {
                    canvasPanel.setBaseLeft(scrollViewer.HorizontalOffset - pixel);
                    canvasPanel.setBaseWidth(scrollViewer.ScrollableWidth + viewRec.Width);
                }
                else
                {
                    canvasPanel.setBaseWidth(scrollViewer.HorizontalOffset + pixel + viewRec.Width);
                }
            }
            if (mouseLocation.X < pixel)
            {
                // Already at the left edge, so nothing scrolls. The vertical checks are skipped
                // too.
                if (scrollViewer.HorizontalOffset == 0) return;

                // A step past the start stops at 0, and the allowed area resets to the first
                // viewport.
                if (scrollViewer.HorizontalOffset - pixel < 0)
                {
                    scrollViewer.ScrollToHorizontalOffset(0);
                    canvasPanel.setBaseLeft(0);
                    canvasPanel.setBaseWidth(viewRec.Width);
                }
                else
                {
                    scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - pixel);
                    canvasPanel.setBaseLeft(scrollViewer.HorizontalOffset - pixel);
                    canvasPanel.setBaseWidth(scrollViewer.HorizontalOffset - pixel + viewRec.Width);
                }
            }
            if (mouseLocation.Y > viewRec.Height - pixel)
            {
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + pixel);
                if ((scrollViewer.VerticalOffset + pixel + viewRec.Height) > (scrollViewer.ScrollableHeight + scrollViewer.ViewportHeight))
                {
                    canvasPanel.setBaseTop(scrollViewer.VerticalOffset - pixel);
                    canvasPanel.setBaseHeight(scrollViewer.ScrollableHeight + viewRec.Height);
                }
                else
                {
                    canvasPanel.setBaseHeight(scrollViewer.VerticalOffset + pixel + viewRec.Height);
                }
            }
            if (mouseLocation.Y < pixel)
            {
                // Already at the top, so there is nothing more to scroll.
                if (scrollViewer.VerticalOffset == 0) return;

                if (scrollViewer.VerticalOffset - pixel < 0)
                {
                    scrollViewer.ScrollToVerticalOffset(0);
                    canvasPanel.setBaseTop(0);
                    canvasPanel.setBaseHeight(viewRec.Height);
                    return;
                }

                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - pixel);
                canvasPanel.setBaseTop(scrollViewer.VerticalOffset - pixel);
                canvasPanel.setBaseHeight(scrollViewer.VerticalOffset - pixel + viewRec.Height);
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
#endregion
#endregion
