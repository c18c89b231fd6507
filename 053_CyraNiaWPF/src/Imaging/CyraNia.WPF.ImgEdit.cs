/*
 * Shows one page of a loaded image inside a scroll viewer at a zoom factor (displayResolution) and
 * turns mouse drags into selection rectangles. DisplayImage sizes the border, container and image
 * control from GetImageViewerSize times displayResolution. It can also decode the current page
 * stream into a BitmapImage, rescale the scroll offsets, redraw the selection rectangle and call
 * the page repaint callback. Canvas mouse handlers divide screen positions by displayResolution,
 * so selections are stored in unscaled image units, and AddSelectionRectangle and DisplayImage
 * multiply them back to draw. Mouse down must come first, because it resets selectionArgs, records
 * the visible window in imageArea and sets mouseIsDown, which move and up depend on.
 */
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
        /// Redraws with a freshly loaded bitmap, the same as DisplayImage(true).
        /// </summary>
        internal void DisplayImage() { DisplayImage(true); }
        /// <summary>
        /// With refreshBitmap false only the element sizes and scroll offsets change. The current
        /// imageControl.Source stays, and the selection rectangle and annotation callback are not
        /// touched.
        /// </summary>
        internal void DisplayImage(bool refreshBitmap)
        {
            // Draws only when an image is loaded and either processing mode is on or the manager
            // reports a camera frame; in every other case the else branch hides the border and
            // clears the source.
            if (isBitmapLoaded() && (isInImageProcessingMode || (this.imageManager != null && imageManager.IsCameraFrame)))
            {
                if (imageBorder != null) { imageBorder.Visibility = Visibility.Visible; };
                // The unlicensed text block is collapsed when no license is present or the license
                // lacks the listed product code; otherwise its visibility is left as it is.
                if (LicenseInstance.LicensePresent == false || LicenseInstance.Products.Contains("PRODUCT-CODE") == false)
                {
                    if (UnlicenseTextBlock != null) { UnlicenseTextBlock.Visibility = Visibility.Collapsed; }
                }
                ImageSource imgSource = null;
                MemoryStream pageImageStream = null;
                // Calculate the actual size the image should display at the current zoom
                // without resizing the image to the actual size.
                CurrentWidth = Convert.ToInt32(GetImageViewerSize().Width * displayResolution);
                // Example: a 2480x3508 viewer size at displayResolution 0.25 gives CurrentWidth
                // 620 and CurrentHeight 877. Convert.ToInt32 rounds to the nearest integer (halves
                // to even) rather than truncating.
                CurrentHeight = Convert.ToInt32(GetImageViewerSize().Height * displayResolution);
                // This is a zoom operation build load the image into the control.
                if (refreshBitmap)
                {
                    // A preset imageSource takes priority, so while it is set the pages of
                    // imageManager are not decoded at all.
                    if (imageSource != null)
                    {
                        imgSource = imageSource;
                    }
                    else
                    {
                        // Wraps the current page's bytes; pageIndex must address an existing page
                        // of the loaded image.
                        pageImageStream = new MemoryStream(imageManager.ICImage.ImagePages[pageIndex].PageStream);
                        BitmapImage bi1 = new BitmapImage();
                        bi1.BeginInit();
                        // if the page is a large document use load it in a resized format.
                        if (CurrentHeight < GetImageViewerSize().Height) { bi1.DecodePixelHeight = CurrentHeight; }
                        // OnLoad makes the decoder read the whole stream during EndInit, which is
                        // what allows the stream to be closed further down after Source has been
                        // assigned.
                        bi1.CacheOption = BitmapCacheOption.OnLoad;
                        bi1.StreamSource = pageImageStream;
                        bi1.EndInit();
                        imgSource = bi1;
                    }
                }
                // Set bitmap size parameters.
                imageBorder.Width = CurrentWidth;
                imageBorder.Height = CurrentHeight;
                // With a visible border colour the border gets thickness 1 and grows by four times
                // that thickness, e.g. 620x877 becomes 624x881. With Transparent the thickness
                // keeps whatever value it already had.
                if (ImageBorderColor != System.Windows.Media.Colors.Transparent)
                {
                    imageBorder.BorderThickness = new Thickness(1);
                    imageBorder.Width = imageBorder.Width + (imageBorder.BorderThickness.Top * 4);
                    imageBorder.Height = imageBorder.Height + (imageBorder.BorderThickness.Top * 4);
                }
                // The brush is assigned in both cases, so a Transparent colour still replaces any
                // earlier brush.
                imageBorder.BorderBrush = new SolidColorBrush(ImageBorderColor);
                // The container and image control keep the unpadded size, so only the border
                // carries the extra pixels.
                imageContainer.Width = CurrentWidth;
                imageContainer.Height = CurrentHeight;
                imageControl.Width = CurrentWidth;
                imageControl.Height = CurrentHeight;

                // Keeps the view on the same relative spot: an offset of 300 in an extent of 1200,
                // redrawn at a new width of 600, scrolls to 150. ExtentWidth and ExtentHeight
                // still describe the previous layout at this point.
                if (scrollViewer.HorizontalOffset > 0) { scrollViewer.ScrollToHorizontalOffset(((scrollViewer.HorizontalOffset * CurrentWidth) / scrollViewer.ExtentWidth)); };
                if (scrollViewer.VerticalOffset > 0) { scrollViewer.ScrollToVerticalOffset(((scrollViewer.VerticalOffset * CurrentHeight) / scrollViewer.ExtentHeight)); };

                if (refreshBitmap)
                {
                    // The source is assigned before the stream is closed below, which OnLoad
                    // decoding permits.
                    imageControl.Source = imgSource;
                    // Clear out temps.
                    imgSource = null;
                    // Only the page-decode path creates a stream; the preset imageSource path
                    // leaves it null.
                    if (pageImageStream != null)
                    {
                        pageImageStream.Close();
                        pageImageStream.Dispose();
                        pageImageStream = null;
                    }
                    #region SelectionView
                    // Because we are resetting the selection we need to set the selection rectangle again if we have a drawn selection.
                    if (selectionShape != null)
                    {
                        // The stored selection is in image units and is scaled to canvas units
                        // here; a start of (100,40) at 0.5 is placed at (50,20). Unlike
                        // AddSelectionRectangle, no clamping to the border is applied.
                        Point startSelectionPoint = selectionArgs.StartSelectionLocation;
                        startSelectionPoint.X = startSelectionPoint.X * displayResolution;
                        startSelectionPoint.Y = startSelectionPoint.Y * displayResolution;
                        Size selectionSize = selectionArgs.SelectionSize;
                        Canvas.SetLeft(selectionShape, startSelectionPoint.X);
                        Canvas.SetTop(selectionShape, startSelectionPoint.Y);
                        selectionShape.Width = selectionArgs.SelectionSize.Width * displayResolution;
                        selectionShape.Height = selectionArgs.SelectionSize.Height * displayResolution;
                    }
                    #endregion
                    #region Display Page Annotations
                    // Because we are refreshing the image we need to recreate the image annotation overlays
                    // since the control can be used for processing multipages we need to displayed they
                    // annotations at the correct time.
                    if ((this.imageManager != null && imageManager.IsCameraFrame == true) || pageRepaintedHandler == null)
                    {
                    }
                    else
                    {
                        // Called only for non-camera pages when a handler is registered, so the
                        // handler can rebuild annotation overlays for the page just drawn.
                        pageRepaintedHandler(this);
                    }
                    #endregion
                }
            }
            else
            {
                // Covers both an unloaded control and a loaded image outside processing/camera
                // mode.
                if (imageBorder != null) { imageBorder.Visibility = Visibility.Collapsed; }
                if (imageControl != null) { imageControl.Source = null; };
            }
        }
        #endregion
        #region Functions
        /// <summary>
        /// Returns document, save, encoder, FTP and PDF options to their defaults and drops the
        /// preset imageSource and drawing stream. imageManager and displayResolution are left
        /// unchanged.
        /// </summary>
        internal void ClearImgEditProperties()
        {
            #region Properties
            // ClearValue restores the dependency property's default or inherited value instead of
            // storing a local null.
            this.ClearValue(ImageFilePathProperty);
            #endregion
            #region Functions
            isInImageProcessingMode = false;
            pageCount = 0;
            pageIndex = 0;
            imageFit = ICImageFit.BestFit;
            pagePaperSize = null;
            pageProperties = null;
            pageMetadata = null;
            isUnicodeEncodingEnabled = false;
            // A zero-size selection at the origin replaces the old one, so code that reads
            // selectionArgs right after a reset finds an object rather than null.
            selectionArgs = new SelectionEventArgs(new System.Windows.Point(0.0, 0.0), new System.Windows.Size(0.0, 0.0));
            hasSelection = false;
            ftpSettings = new ICFTPSettings();
            bbFTPClient = null;
            outputFormat = ICImageOutputFormat.DEFAULT;
            compression = ICPritaRiaression.DEFAULT;
            savePageOptions = ICImageSavePageOptions.All;
            selectedSavePages = new List<int>();
            outputQuality = 100;
            jpegFlags = ICJPEGImageFlags.JPEGQUALITY;
            pngFlags = ICPNGImageFlags.DEFAULT;
            showEncoderOptions = false;
            savePdfAsSearchable = false;
            pdfSecurity = new ICPDFSecurity();
            disableInterrupt = false;
            outputType = ICImageOutputType.File;
            enableGsEngine = false;
            imageSize = new System.Drawing.Size();
            #endregion
            #region Fields
            if (imageSource != null) { imageSource = null; }
            // The stream is closed and disposed before the field is dropped, so its buffer is
            // released here and not left to the finalizer.
            if (drawingStream != null) { drawingStream.Close(); drawingStream.Dispose(); drawingStream = null; };
            #endregion
        }
        /// <summary>
        /// Ends the current gesture: FTP settings are cleared, the selection mode and rectangle are
        /// reset, the image is optionally cleared, the four point markers return to -1 and the
        /// device timer is cleared and dropped.
        /// </summary>
        internal void ClearImagePreferences(bool clearImage)
        {
            commonFTP_clearSettings();
            // HandPan survives the reset so pan mode persists across gestures; every other type
            // returns to None with the arrow cursor.
            switch (selectionType)
            {
                case CyraNia.WPF.ImgEdit.ICSelectionType.HandPan:
                    break;
                default:
                    selectionType = CyraNia.WPF.ImgEdit.ICSelectionType.None;
                    if (imageControl != null) { imageControl.Cursor = System.Windows.Input.Cursors.Arrow; };
                    break;
            }
            allowReselection = false;
            textSelectionArgs = null;
            ClearSelectionRectangle();
            if (clearImage) { ClearImage(); };

            // -1 marks a point as unset; each marker is written only when it differs from that
            // value.
            if (ImageCurrentPoint != -1) { ImageCurrentPoint = -1; };
            if (ImageOriginPoint != -1) { ImageOriginPoint = -1; };
            if (SelectionOriginPoint != -1) { SelectionOriginPoint = -1; };
            if (SelectionCurrentPoint != -1) { SelectionCurrentPoint = -1; };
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
            // A preset imageSource alone counts as loaded even with no manager, which is why
            // callers that need page objects also check imageManager and ICImage.
            if (imageSource != null) return true;
            if (imageManager == null) { return false; }
            if (imageManager.ICImage == null) { return false; }
            if (imageManager.ICImage.ImagePages == null) { return false; }
            if (imageManager.ICImage.ImagePagesCount == 0) { return false; }
            return true;
        }
        /// <summary>
        /// The index is checked against both ImagePagesCount and the list's Count because they are
        /// separate values; with three pages, 3 is rejected and 2 is accepted only if that entry is
        /// not null.
        /// </summary>
        internal Boolean isPageNumberValid(int pageNumber)
        {
            if (imageManager == null) { return false; };
            if (imageManager.ICImage == null) { return false; };
            if (imageManager.ICImage.ImagePages == null) { return false; };
            if (imageManager.ICImage.ImagePagesCount == 0) { return false; };
            if (pageNumber < 0) { return false; };
            if (pageNumber >= imageManager.ICImage.ImagePagesCount) { return false; };
            if (pageNumber >= imageManager.ICImage.ImagePages.Count) { return false; };
            if (imageManager.ICImage.ImagePages[pageNumber] == null) { return false; };
            return true;
        }
        // Simple function that determins if the image py value is bigger than the mainscroll viewer ActualHeight.
        internal Boolean imageHeightBiggerThanView()
        {
            // Compares the expected displayed size, not the laid-out size; a 1000-unit-tall viewer
            // size at 0.75 is 750, which exceeds a 700-high scroll viewer.
            Double _viewHeight = this.scrollViewer.ActualHeight;
            return (GetImageViewerSize().Height * displayResolution) > _viewHeight;
        }
        // Simple function that determins if the image width value is bigger than the mainscroll viewer ActualWidth.
        internal Boolean imageWidthBiggerThanView()
        {
            // Same test as the height check, on widths.
            Double _viewWidth = this.scrollViewer.ActualWidth;
            return (GetImageViewerSize().Width * displayResolution) > _viewWidth;
        }
        // Detects if the Image is greater than the viewing area to
        // determine if the picturebox has been resized to the image.
        internal Boolean imageReSize_Height()
        {
            // Uses the laid-out ActualHeight, which only changes after a layout pass, so straight
            // after DisplayImage it can still report the previous size.
            Double _viewHeight = this.scrollViewer.ActualHeight;
            return imageControl.ActualHeight > _viewHeight;
        }
        // Detects if the Image is greater than the viewing area to
        // determine if the picturebox has been resized to the image.
        internal Boolean imageReSize_Width()
        {
            Double _viewWidth = this.scrollViewer.ActualWidth;
            // Width counterpart of the check above, also based on the last completed layout.
            return imageControl.ActualWidth > _viewWidth;
        }
        internal void PrepareICImageObject()
        {
            // A preset bitmap alone counts as loaded; the page objects need a loaded ICImage.
            if (isBitmapLoaded() == true && imageManager != null && imageManager.ICImage != null)
            {
                // pageCount mirrors the manager's count each time the wrappers are rebuilt.
                pageCount = imageManager.ICImage.ImagePagesCount;
                if (imageManager != null) { imageProperties = new ImageProperties(imageManager); };
                // imageProperties is created on the previous line because the outer condition
                // already guarantees a manager.
                imageProperties.SetImgEdit(imageManager);
                // The page wrappers (046's) are made on the current page's engine properties.
                pageProperties = new PageProperties(imageManager.ICImage.ImagePages[pageIndex].ImagePageProperties);
                // All three page wrappers read pageIndex, so it must be a valid page before this
                // method runs.
                pageMetadata = new PageMetadata(imageManager.ICImage.ImagePages[pageIndex].ImagePageMetadata);
                pagePaperSize = new PagePaperSize(imageManager.ICImage.ImagePages[pageIndex].ImagePagePaperSize);
            }
        }
        /// <summary>
        /// imageArea holds the visible window, with its "width" and "height" slots storing the
        /// right and bottom edges. A point is rejected only on an axis where the image overflows
        /// the viewer. With left 200 and viewport 500 the right edge is 700, so X of 150 or 720
        /// fails. A null imageArea accepts every point.
        /// </summary>
        Boolean IsPointValidOnView(Point location)
        {
            if (imageArea == null) { return true; };
            if (this.imageControl.ActualWidth > this.scrollViewer.ActualWidth)
            {
                if (location.X < imageArea.getBaseLeft())
                {
                    return false;
                }
                if (location.X > imageArea.getBaseWidth())
                {
                    return false;
                }
            }
            if (imageControl.ActualHeight > this.scrollViewer.ActualHeight)
            {
                if (location.Y < imageArea.getBaseTop())
                {
                    return false;
                }
                if (location.Y > imageArea.getBaseHeight())
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Clamps each axis to the range from 0 to the viewer size when an image is loaded;
        /// (-5,1200) with a size of 800x1000 becomes (0,1000). With nothing loaded the point is
        /// returned unchanged.
        /// </summary>
        System.Windows.Point FixMouseEventPointToBitmapBoundaries(System.Windows.Point currentLocation)
        {
            System.Drawing.Size actualDisplayedImageSize;
            if (isBitmapLoaded() == true)
            {
                if (currentLocation.X < 0) { currentLocation.X = 0; };
                if (currentLocation.Y < 0) { currentLocation.Y = 0; };
                if (currentLocation.X > (actualDisplayedImageSize = GetImageViewerSize()).Width) { currentLocation.X = actualDisplayedImageSize.Width; };
                if (currentLocation.Y > (actualDisplayedImageSize = GetImageViewerSize()).Height) { currentLocation.Y = actualDisplayedImageSize.Height; };
            };
            return currentLocation;
        }
        #endregion
        #region Events
        #region DisplayImageCanvas Events
        /// <summary>
        /// Starts a selection only when none exists or reselection is allowed. It captures the
        /// mouse and sets mouseIsDown, the flag that move and up handlers require.
        /// </summary>
        void DisplayImageCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (hasSelection == false || allowReselection == true)
            {
                selectionArgs = new SelectionEventArgs(new System.Windows.Point(0.0, 0.0), new System.Windows.Size(0.0, 0.0));
                // The window is taken from the scroll offsets: left and top are the offsets, and
                // the stored width and height are left or top plus the viewport size, i.e. the far
                // edges.
                imageArea.setBaseLeft(scrollViewer.HorizontalOffset);
                imageArea.setBaseWidth(imageArea.getBaseLeft() + scrollViewer.ViewportWidth);
                imageArea.setBaseTop(scrollViewer.VerticalOffset);
                imageArea.setBaseHeight(imageArea.getBaseTop() + scrollViewer.ViewportHeight);
                selectionStartPoint = e.GetPosition(imageContainer);
                if (IsPointValidOnView(selectionStartPoint) == true)
                {
                    // Start and end are the same point here, so the initial size is always zero.
                    Size tempStartSelectionSize = new Size(Math.Abs(selectionStartPoint.X - selectionStartPoint.X) / displayResolution, Math.Abs(selectionStartPoint.Y - selectionStartPoint.Y) / displayResolution);
                    Point tempStartSelectionLocation = new Point(Math.Min(selectionStartPoint.X, selectionStartPoint.X) / displayResolution, Math.Min(selectionStartPoint.Y, selectionStartPoint.Y) / displayResolution);
                    // Stored in image units: a click at (300,150) at displayResolution 1.5 is
                    // stored as (200,100).
                    selectionArgs.StartSelectionLocation = new Point(selectionStartPoint.X / displayResolution, selectionStartPoint.Y / displayResolution);
                    selectionArgs.SelectionSize = tempStartSelectionSize;
                    // Listeners receive the zero-size selection as soon as the drag begins.
                    if (selectionStartedHandler != null) { selectionStartedHandler(this, selectionArgs); };
                    // Capture keeps move and up events arriving at this control even when the
                    // pointer leaves it during the drag.
                    this.CaptureMouse();
                    mouseIsDown = true;
                }
            }
        }
        /// <summary>
        /// Normalises the rectangle from the start and current points whatever the drag direction.
        /// Start (400,300) and current (100,500) at resolution 2 give size (150,100) and location
        /// (50,150) in image units.
        /// </summary>
        void DisplayImageCanvas_MouseMove(System.Windows.Input.MouseEventArgs e)
        {
            Point tempPoint;
            if (mouseIsDown == true && IsPointValidOnView((tempPoint = e.GetPosition(imageContainer))) == true)
            {
                Point tempFinalPoint = new Point(tempPoint.X, tempPoint.Y);
                Size tempSS = new Size(Math.Abs(selectionStartPoint.X - tempFinalPoint.X) / displayResolution, Math.Abs(selectionStartPoint.Y - tempFinalPoint.Y) / displayResolution);
                Point tempPt = new Point(Math.Min(selectionStartPoint.X, tempFinalPoint.X) / displayResolution, Math.Min(selectionStartPoint.Y, tempFinalPoint.Y) / displayResolution);
                if (selectionArgs == null) { selectionArgs = new SelectionEventArgs(new System.Windows.Point(0.0, 0.0), new System.Windows.Size(0.0, 0.0)); };
                selectionArgs.SelectionSize = tempSS;
                selectionArgs.StartSelectionLocation = tempPt;
                switch (selectionType)
                {
                                        case CyraNia.WPF.ImgEdit.ICSelectionType.ZoomSelection:
                    case CyraNia.WPF.ImgEdit.ICSelectionType.CropSelection:
                    case CyraNia.WPF.ImgEdit.ICSelectionType.ClearSelection:
                    case CyraNia.WPF.ImgEdit.ICSelectionType.OCRSelection:
                        // The rectangle is drawn only when both sides exceed minimumSelectionSize
                        // in image units; the non-short-circuit & evaluates both plain
                        // comparisons.
                        if (selectionArgs.SelectionSize.Width > minimumSelectionSize & selectionArgs.SelectionSize.Height > minimumSelectionSize)
                        {
                            AddSelectionRectangle();
                        }
                        break;
                    default:
                        break;
                }
                // Raised on every valid move, whether or not the rectangle was drawn.
                if (selectionHandler != null) { selectionHandler(this, selectionArgs); }
            }
        }
        /// <summary>
        /// Finishes a gesture when a drag is active or a selection exists. Capture is released and
        /// mouseIsDown cleared in every case, even when nothing was selected.
        /// </summary>
        void DisplayImageCanvas_MouseUp(MouseButtonEventArgs e)
        {
            if (this.mouseIsDown == true | this.hasSelection == true)
            {
                // & binds tighter than ||, so annotation selections always pass, and other types
                // pass only when both sides exceed the minimum.
                if (selectionType == CyraNia.WPF.ImgEdit.ICSelectionType.AnnotationSelection || selectionArgs.SelectionSize.Width > minimumSelectionSize & selectionArgs.SelectionSize.Height > minimumSelectionSize)
                {
                    switch (selectionType)
                    {
                        case CyraNia.WPF.ImgEdit.ICSelectionType.ZoomSelection:
                            // The action runs before ClearImagePreferences, because that reset
                            // removes the rectangle and changes the selection type the action
                            // relies on.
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
                            // OCR writes to OCR.txt in the application base directory only when no
                            // output path has been set.
                            ocrPageType = ICImageOCRPageType.PageSelection;
                            string _path = AppDomain.CurrentDomain.BaseDirectory + "OCR.txt";
                            if (string.IsNullOrEmpty(ImageOCR_FilePath)) { ImageOCR_FilePath = _path; }
                            OCRImageText(true);
                            ClearImagePreferences(true);
                            break;
                        case CyraNia.WPF.ImgEdit.ICSelectionType.Selection:
                            // A plain selection just redraws; DisplayImage repositions the
                            // existing rectangle at the current zoom.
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
                    // Too small a selection cancels the gesture and redraws the image without it.
                    ClearImagePreferences(true);
                    DisplayImage();
                }
                // The finished handler runs on both branches, after the chosen action.
                if (selectionFinishedHandler != null) { selectionFinishedHandler(this, selectionArgs); }
            }
            this.ReleaseMouseCapture();
            mouseIsDown = false;
        }
        /// <summary>
        /// Stores the raw container position in mouseLocation, which ConfigureScrollingSpeed reads.
        /// It then reports the position to the move handler in image units, converted with ToInt
        /// and clamped to the viewer size.
        /// </summary>
        void DisplayImageCanvas_MouseMoveTrackLocation(MouseEventArgs e)
        {
            Point tempPoint = e.GetPosition(imageContainer);
            if (IsPointValidOnView(tempPoint) == true)
            {
                mouseLocation = tempPoint;
                // Math.Min of a value with itself returns that value, so this only divides by
                // displayResolution; (300,90) at 1.5 becomes (200,60).
                Point fPoint = new System.Windows.Point((double)(Math.Min(tempPoint.X, tempPoint.X) / displayResolution).ToInt(), (double)(Math.Min(tempPoint.Y, tempPoint.Y) / displayResolution).ToInt());
                fPoint = FixMouseEventPointToBitmapBoundaries(fPoint);
                if (selectionMouseMoveHandler != null) { selectionMouseMoveHandler(this, fPoint); };
            }
        }
        /// <summary>
        /// Same conversion as mouse move, reported to the mouse-down handler.
        /// </summary>
        void DisplayImageCanvas_MouseRightButtonDown(MouseEventArgs e)
        {
            Point tempPoint = e.GetPosition(imageContainer);
            if (IsPointValidOnView(tempPoint) == true)
            {
                mouseLocation = tempPoint;
                Point fPoint = new System.Windows.Point((double)(Math.Min(tempPoint.X, tempPoint.X) / displayResolution).ToInt(), (double)(Math.Min(tempPoint.Y, tempPoint.Y) / displayResolution).ToInt());
                fPoint = FixMouseEventPointToBitmapBoundaries(fPoint);
                if (selectionMouseDownHandler != null) { selectionMouseDownHandler(this, fPoint); };
            }
        }
        void DisplayImageCanvas_MouseRightButtonUp(MouseEventArgs e)
        {
            Point tempPoint = e.GetPosition(imageContainer);
            if (IsPointValidOnView(tempPoint) == true)
            {
                // Same conversion as mouse move, reported to the mouse-up handler.
                Point fPoint = new System.Windows.Point((double)(Math.Min(tempPoint.X, tempPoint.X) / displayResolution).ToInt(), (double)(Math.Min(tempPoint.Y, tempPoint.Y) / displayResolution).ToInt());
                fPoint = FixMouseEventPointToBitmapBoundaries(fPoint);
                if (selectionMouseUpHandler != null) { selectionMouseUpHandler(this, fPoint); };
            }
            // mouseLocation is reset to the origin after every right button release, valid point
            // or not.
            mouseLocation = new System.Windows.Point(0.0, 0.0);
        }
        #endregion
        #region Internal Event Handlers
        /// <summary>
        /// Zooms so the selection fills the viewer, then scrolls to the selection's scaled top-left
        /// corner. Setting imageFit to None afterwards records that the zoom no longer follows a
        /// fit mode.
        /// </summary>
        internal void Canvas_ZoomSelection()
        {
            if (isBitmapLoaded() & selectionShape != null)
            {
                Double x = selectionArgs.StartSelectionLocation.X;
                Double y = selectionArgs.StartSelectionLocation.Y;
                // The smaller ratio keeps the whole selection visible: viewer 800x600 and
                // selection 200x100 give min(4,6) = 4. From MouseUp both sides are above
                // minimumSelectionSize, so neither divisor is zero.
                displayResolution = Math.Min(this.scrollViewer.ActualWidth / selectionArgs.SelectionSize.Width, this.scrollViewer.ActualHeight / selectionArgs.SelectionSize.Height);
                DisplayImage();
                // Forces layout so the scroll extent reflects the new size before the offsets are
                // set.
                scrollViewer.UpdateLayout();
                scrollViewer.ScrollToHorizontalOffset(x * displayResolution);
                scrollViewer.ScrollToVerticalOffset(y * displayResolution);
                ClearImagePreferences(true);
                imageFit = ICImageFit.None;
            }
        }
        internal void Canvas_CropSelection()
        {
            // Crops only when a drawn selection exists.
            if (isBitmapLoaded() & hasSelection == true) { CropImage(); }
        }
        internal void Canvas_ClearSelection()
        {
            // Clears only when a drawn selection exists.
            if (isBitmapLoaded() & hasSelection == true) { ClearSelection(); }
        }
        /// <summary>
        /// Creates the rectangle once and reuses it. It is invisible (opacity 0) for annotation
        /// selections and half transparent otherwise.
        /// </summary>
        internal void AddSelectionRectangle()
        {
            if (selectionShape == null)
            {
                selectionShape = new System.Windows.Shapes.Rectangle();
                selectionShape.SetValue(Canvas.NameProperty, "SelectionRectangle");
                selectionShape.Stroke = new SolidColorBrush(ImageSelectionStroke);
                selectionShape.Fill = new SolidColorBrush(ImageSelectionColor);
                if (EnableSelectionType == CyraNia.WPF.ImgEdit.ICSelectionType.AnnotationSelection)
                {
                    selectionShape.Opacity = 0.0;
                }
                else
                {
                    selectionShape.Opacity = 0.5;
                }
                imageContainer.Children.Add(selectionShape);
            }
            Point startSelectionPoint = selectionArgs.StartSelectionLocation;
            startSelectionPoint.X = startSelectionPoint.X * displayResolution;
            startSelectionPoint.Y = startSelectionPoint.Y * displayResolution;
            Size selectionSize = selectionArgs.SelectionSize;
            selectionSize.Width = selectionSize.Width * displayResolution;
            selectionSize.Height = selectionSize.Height * displayResolution;
            // The rectangle is converted to canvas units and clipped to the border's laid-out
            // size. At resolution 2 with a border 1000 wide, a start X of 450 (900 on canvas) and
            // width 100 (200) is clipped to 100 canvas units, i.e. 50 image units.
            if (startSelectionPoint.X <= 0) { startSelectionPoint.X = 0; };
            if (startSelectionPoint.Y <= 0) { startSelectionPoint.Y = 0; };
            if ((startSelectionPoint.X + selectionSize.Width) >= imageBorder.ActualWidth) { selectionSize.Width = imageBorder.ActualWidth - startSelectionPoint.X; };
            if ((startSelectionPoint.Y + selectionSize.Height) >= imageBorder.ActualHeight) { selectionSize.Height = imageBorder.ActualHeight - startSelectionPoint.Y; };
            selectionShape.Width = selectionSize.Width;
            selectionShape.Height = selectionSize.Height;
            Canvas.SetLeft(selectionShape, startSelectionPoint.X);
            Canvas.SetTop(selectionShape, startSelectionPoint.Y);
            startSelectionPoint.X = startSelectionPoint.X / displayResolution;
            startSelectionPoint.Y = startSelectionPoint.Y / displayResolution;
            selectionSize.Width = selectionSize.Width / displayResolution;
            selectionSize.Height = selectionSize.Height / displayResolution;
            // The clipped values are written back, so later crop and zoom use only the part inside
            // the image.
            selectionArgs.StartSelectionLocation = startSelectionPoint;
            selectionArgs.SelectionSize = selectionSize;
            hasSelection = true;
            // Dragging near a viewport edge scrolls the view while the selection grows.
            ConfigureScrollingSpeed();
        }
        /// <summary>
        /// Scrolls one step toward the edge the pointer is near and widens imageArea so
        /// IsPointValidOnView accepts the newly revealed region. The step is 25 times
        /// displayResolution truncated, e.g. 37 at 1.5.
        /// </summary>
        internal void ConfigureScrollingSpeed()
        {
            // The edge zone is measured against the viewport shrunk by 5 units on each axis.
            System.Drawing.Rectangle viewRec = new System.Drawing.Rectangle(0, 0, (Int32)(scrollViewer.ViewportWidth - 5), (Int32)(scrollViewer.ViewportHeight - 5));
            Int32 pixel = (int)(25 * displayResolution);

            // mouseLocation is changed in place from container to viewport coordinates, so after
            // this call the field holds viewport-relative values.
            mouseLocation.X -= scrollViewer.HorizontalOffset;
            mouseLocation.Y -= scrollViewer.VerticalOffset;

            if (mouseLocation.X > viewRec.Width - pixel)
            {
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + pixel);
                // Near the end of the scroll range the window is pinned to the far edge instead of
                // being extended past it.
                if ((scrollViewer.HorizontalOffset + pixel + viewRec.Width) > (scrollViewer.ScrollableWidth + scrollViewer.ViewportWidth))
                {
                    imageArea.setBaseLeft(scrollViewer.HorizontalOffset - pixel);
                    imageArea.setBaseWidth(scrollViewer.ScrollableWidth + viewRec.Width);
                }
                else
                {
                    imageArea.setBaseWidth(scrollViewer.HorizontalOffset + pixel + viewRec.Width);
                }
            }
            if (mouseLocation.X < pixel)
            {
                // Already at the left edge; this return also skips the vertical checks below.
                if (scrollViewer.HorizontalOffset == 0) return;

                if (scrollViewer.HorizontalOffset - pixel < 0)
                {
                    // A step past zero is clamped to offset 0, and the window is reset to the
                    // first viewport width.
                    scrollViewer.ScrollToHorizontalOffset(0);
                    imageArea.setBaseLeft(0);
                    imageArea.setBaseWidth(viewRec.Width);
                }
                else
                {
                    scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - pixel);
                    // ScrollToHorizontalOffset is applied during layout, so HorizontalOffset still
                    // holds the old value here; subtracting pixel again describes the new window.
                    imageArea.setBaseLeft(scrollViewer.HorizontalOffset - pixel);
                    imageArea.setBaseWidth(scrollViewer.HorizontalOffset - pixel + viewRec.Width);
                }
            }
            if (mouseLocation.Y > viewRec.Height - pixel)
            {
                // Near the bottom edge the view scrolls down one step.
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + pixel);
                if ((scrollViewer.VerticalOffset + pixel + viewRec.Height) > (scrollViewer.ScrollableHeight + scrollViewer.ViewportHeight))
                {
                    imageArea.setBaseTop(scrollViewer.VerticalOffset - pixel);
                    imageArea.setBaseHeight(scrollViewer.ScrollableHeight + viewRec.Height);
                }
                else
                {
                    imageArea.setBaseHeight(scrollViewer.VerticalOffset + pixel + viewRec.Height);
                }
            }
            if (mouseLocation.Y < pixel)
            {
                // Already at the top, nothing to scroll.
                if (scrollViewer.VerticalOffset == 0) return;

                if (scrollViewer.VerticalOffset - pixel < 0)
                {
                    scrollViewer.ScrollToVerticalOffset(0);
                    imageArea.setBaseTop(0);
                    imageArea.setBaseHeight(viewRec.Height);
                    // Clamped to the top, so the final step below is skipped.
                    return;
                }

                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - pixel);
                // As with the horizontal case, VerticalOffset has not changed yet, so pixel is
                // subtracted to describe the new window.
                imageArea.setBaseTop(scrollViewer.VerticalOffset - pixel);
                imageArea.setBaseHeight(scrollViewer.VerticalOffset - pixel + viewRec.Height);
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
#endregion
#endregion
