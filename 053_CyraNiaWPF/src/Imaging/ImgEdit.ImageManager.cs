using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using CyraNia.Shared;
using System.Windows.Threading;
using CyraNia.Imaging;
using CyraNia.Imaging.OCR;
using CyraNia.Shared.Common;
using CyraNia.Environment;
using CyraNia.WPF.Utilities;
using CyraNia.WPF.ImgEdit;

namespace CyraNia.WPF.Imaging
{
    public partial class ImgEdit : Control, IDisposable
    {
        /// <summary>
        /// Runs when a page delete finishes. The page count is re-read and the current page index
        /// is reset to -1 before Page is assigned below.
        /// </summary>
        private void imageManager_DeletedPageFinished(object sender, int count, int page)
        {
            pageCount = imageManager.ICImage.ImagePagesCount;
            pageIndex = -1;

            // If the reported page is between 1 and the new page count, the page before it is
            // shown. Otherwise, including 0, the reported value is used as it is. For example,
            // with page 3 and 5 pages left, page index 2 is shown.
            if (page > 0 && page <= pageCount)
            {
                Page = page - 1;
                return;
            }

            Page = page;
        }

        private void imageManager_PageLoaded(object sender, int invokeTimer, int page, ICImageWordList providerPageWords, bool annotationsOnly)
        {
            // For an annotation-only load, the visible bitmap is rebuilt with annotations and the
            // page words are reloaded. Page is still assigned after this block in every case.
            if (annotationsOnly == true)
            {
                this.UIThreadBeginInvoke(() =>
                {
                    if (imageControl != null)
                        imageControl.Source = ImageManager.GetPageBitmapSource(page, true, null, false);

                    if (providerPageWords != null)
                    {
                        outputImageManager.ICImage.LoadPageWords(outputImageManager.ICImage.ImagePages[page], providerPageWords);
                    }
                });
            }

            try
            {
                // Page is assigned through the UI dispatcher because DisplayPage works on controls
                // owned by that thread.
                this.UIThreadBeginInvoke(() => Page = page);
            }
            catch (Exception exp)
            {
                if (ErrorOccurred != null)
                {
                    // The error callback gets an empty title and null details here, unlike the
                    // other handlers, which pass a title, a message and the exception text.
                    this.UIThreadBeginInvoke(() => ErrorOccurred(this, string.Empty, null, null));
                    LogError(exp.Message);
                }
            }
        }

        /// <summary>
        /// This overload also receives progressPercent. Unlike the overload above, it passes true
        /// as the last argument to GetPageBitmapSource.
        /// </summary>
        private void imageManager_PageLoaded(object sender, int invokeTimer, int progressPercent, int page, ICImageWordList providerPageWords, bool annotationsOnly)
        {
            if (annotationsOnly == true)
            {
                this.UIThreadBeginInvoke(() =>
                {
                    if (imageControl != null)
                        imageControl.Source = ImageManager.GetPageBitmapSource(page, true, null, true);

                    if (providerPageWords != null)
                    {
                        outputImageManager.ICImage.LoadPageWords(outputImageManager.ICImage.ImagePages[page], providerPageWords);
                    }
                });
            }

            try
            {
                this.UIThreadBeginInvoke(() => 
                {
                    Page = page;
                });
            }
            catch (Exception exp)
            {
                if (ErrorOccurred != null)
                {
                    this.UIThreadBeginInvoke(() => ErrorOccurred(this, string.Empty, null, null));
                    LogError(exp.Message);
                }
            }
        }

        private void imageManager_PageSaved(object sender, int invokeTimer, int page, ICImageWordList providerPageWords, bool annotationOnly)
        {
            // Nothing changes unless only annotations were saved. In that case the displayed
            // bitmap and the page words are refreshed for the page.
            this.UIThreadBeginInvoke(() =>
            {
                if (annotationOnly == true)
                {
                    if (imageControl != null)
                        imageControl.Source = ImageManager.GetPageBitmapSource(page, true, null, true);

                    if (providerPageWords != null)
                    {
                        outputImageManager.ICImage.LoadPageWords(outputImageManager.ICImage.ImagePages[page], providerPageWords);
                    }
                }
            });
        }

        void imageManager_SaveFinished(object sender, CyraNia.Imaging.ICImageOutputResult res)
        {
            // The result is copied into a field on the calling thread, so OnInvokeImageSaved can
            // read it later on the UI thread.
            savedOutputArgs = new ImageSavedOutputEventArgs();
            savedOutputArgs.OutputAnnotations = res.OutputAnnotations;
            savedOutputArgs.OutputByteArray = res.OutputByteArray;
            savedOutputArgs.OutputFileName = res.OutputFileName;
            savedOutputArgs.OutputMemoryStream = res.OutputMemoryStream;
            savedOutputArgs.PageCount = res.PageCount;
            savedOutputArgs.PagePosition = res.PagePosition;
            this.UIThreadBeginInvoke(() =>
                {
                    OnInvokeImageSaved();
                });
        }

        void imageManager_ScreenCaptureCompleted(object sender, bool captureActive)
        {
            // This handler unsubscribes itself, so it runs once per capture. To catch the next
            // capture, the caller has to subscribe again.
            imageManager.ScreenCaptureCompleted -= imageManager_ScreenCaptureCompleted;
            if (screenCaptureCompletedHandler != null)
                screenCaptureCompletedHandler(this, captureActive);
        }

        private void imageManager_BatchCompleted(object sender, int totalPages)
        {
            try
            {
                this.UIThreadBeginInvoke(() =>
                    {
                        // After a batch, the displayed bitmap is cleared and the view goes back to
                        // the first page.
                        if (imageControl != null)
                            imageControl.Source = null;
                        Page = 0;
                    });
            }
            catch (Exception exp)
            {
                if (ErrorOccurred != null)
                {
                    ErrorOccurred(this, u.fc(-819938872), u.fc(-819939262), exp.Message);
                    LogError(exp.Message);
                }
                LogError(exp.Message);
            }
        }

        void imageManager_OCRZoneCompleted(object sender, ImageOCRZone ocrZone, bool isCurrentPage)
        {
            if (isCurrentPage)
            {
                // The image is redrawn only when recognition ran on the current page, and it uses
                // the current page index pageIndex rather than a page number passed in.
                this.UIThreadBeginInvoke(() => imageControl.Source = imageManager.GetPageBitmapSource(pageIndex, true, null, false));
            }
            try
            {
                this.UIThreadBeginInvoke(() => LoadAllAccordingNewImage());
            }
            catch (Exception exp)
            {
                if (ErrorOccurred != null)
                {
                    ErrorOccurred(this, u.fc(-819938872), u.fc(-819939225), exp.Message);
                    LogError(exp.Message);
                }
            }
        }

        void imageManager_OCRCompleted(object sender, int pageNumber, ICImageWordList pageWords, bool isCurrentPage)
        {
            if (isCurrentPage)
            {
                this.UIThreadBeginInvoke(() => imageControl.Source = imageManager.GetPageBitmapSource(pageIndex, true, null, false));
            }
            try
            {
                this.UIThreadBeginInvoke(() => LoadAllAccordingNewImage());
            }
            catch (Exception exp)
            {
                if (ErrorOccurred != null)
                {
                    ErrorOccurred(this, u.fc(-819938872), u.fc(-819937400), exp.Message);
                    LogError(exp.Message);
                }
            }
        }

        void imageManager_ImageManagerCreated(object sender, ICImageManager icImageManager)
        {
            // A newly created manager is not used straight away. It is adopted only once it raises
            // ImageManagerActivated.
            outputImageManager = icImageManager;
            outputImageManager.ImageManagerActivated += imageManager_ImageManagerActivated;
        }

        private void imageManager_ImageManagerActivated(object sender)
        {
            // The sender becomes the active manager. The subscription is removed so that
            // activation is handled only once.
            outputImageManager = sender as ICImageManager;
            if (outputImageManager == null)
                return;

            outputImageManager.ImageManagerActivated -= imageManager_ImageManagerActivated;
            // The handlers move from the old manager to the new one: first detach, then swap, then
            // attach. Doing it in another order would leave handlers on the old manager, or attach
            // them twice to the new one.
            if (imageManager != null)
            {
                RegisterImageManager(imageManager, false);
                imageManager = outputImageManager;
                RegisterImageManager(imageManager, true);
            }
        }

        /// <summary>
        /// Passing false detaches every handler and passing true attaches them. Both lists must
        /// name the same events, or a swapped-out manager keeps calling this control.
        /// </summary>
        private void RegisterImageManager(ICImageManager icImageManager, bool registerOrUnregister)
        {
            if (!registerOrUnregister)
            {
                if (icImageManager == null)
                    return;

                icImageManager.PageLoaded -= imageManager_PageLoaded;
                icImageManager.PageSaved -= imageManager_PageSaved;
                icImageManager.LoadFinished -= imageManager_LoadFast;

                icImageManager.SaveFinished -= imageManager_SaveFinished;
                icImageManager.InsertedPage -= ImageManager_InsertedPage;
                icImageManager.InsertedPageFinished -= imageManager_InsertedPageFinished;
                icImageManager.AppendedPage -= ImageManager_AppendedPage;
                icImageManager.AppendedPageFinished -= imageManager_AppendedPageFinished;
                icImageManager.DeletedPageFinished -= imageManager_DeletedPageFinished;

                icImageManager.OCRCompleted -= imageManager_OCRCompleted;
                icImageManager.OCRZoneCompleted -= imageManager_OCRZoneCompleted;
                icImageManager.OCRProgress -= imageManager_OCRProgress;
                icImageManager.TextReaderCompleted -= imageManager_TextReaderCompleted;
                icImageManager.TextZoneReaderCompleted -= imageManager_TextZoneReaderCompleted;
                icImageManager.TextSearchCompleted -= imageManager_TextSearchCompleted;

                icImageManager.PageChanged -= ImageManager_PageChanged;
                icImageManager.PageRequested -= ImageManager_PageRequested;
                icImageManager.ErrorOccurred -= imageManager_ErrorOccurred;
                icImageManager.ImageManagerCreated -= imageManager_ImageManagerCreated;
                icImageManager.ImageManagerCreated -= ImageManager_ImageManagerCreated;
                icImageManager.PageCollectionChanged -= imageManager_PageCollectionChanged;
                icImageManager.PagePreviewRequested -= ImageManager_PagePreviewRequested;
                icImageManager.BatchCompleted -= imageManager_BatchCompleted;
                icImageManager.BatchItemFinished -= imageManager_BatchItemFinished;
                icImageManager.ProcessingStatus -= imageManager_ProcessingStatus;
            }
            else
            {
                if (icImageManager == null)
                    return;

                // The error trace settings are pushed to the manager before any handler is
                // attached.
                icImageManager.ErrorFilePath = this.ErrorFilePath;
                icImageManager.ErrorTraceOutputType = (CyraNia.Shared.Common.ICTraceOutputType)this.ErrorTraceOutputType;

                icImageManager.PageLoaded += new ICImageManager.PageLoadedDelegate(imageManager_PageLoaded);
                icImageManager.PageSaved += new ICImageManager.PageSavedDelegate(imageManager_PageSaved);
                icImageManager.LoadFinished += new ICImageManager.LoadFinishedDelegate(imageManager_LoadFast);

                icImageManager.SaveFinished += new ICImageManager.SaveFinishedDelegate(imageManager_SaveFinished);
                icImageManager.InsertedPage += new ICImageManager.InsertedPageDelegate(ImageManager_InsertedPage);
                icImageManager.InsertedPageFinished += new ICImageManager.InsertedPageFinishedDelegate(imageManager_InsertedPageFinished);
                icImageManager.AppendedPage += new ICImageManager.AppendedPageDelegate(ImageManager_AppendedPage);
                icImageManager.AppendedPageFinished += new ICImageManager.AppendedPageFinishedDelegate(imageManager_AppendedPageFinished);
                icImageManager.DeletedPageFinished += new ICImageManager.DeletedPageFinishedDelegate(imageManager_DeletedPageFinished);

                icImageManager.OCRCompleted += new ICImageManager.OCRCompletedEventHandler(imageManager_OCRCompleted);
                icImageManager.OCRZoneCompleted += new ICImageManager.OCRZoneCompletedEventHandler(imageManager_OCRZoneCompleted);
                icImageManager.OCRProgress += new ICImageManager.OCRProgressEventHandler(imageManager_OCRProgress);
                icImageManager.TextReaderCompleted += new ICImageManager.TextReaderCompletedEventHandler(imageManager_TextReaderCompleted);
                icImageManager.TextZoneReaderCompleted += new ICImageManager.TextZoneReaderCompletedEventHandler(imageManager_TextZoneReaderCompleted);
                icImageManager.TextSearchCompleted += new ICImageManager.TextSearchCompletedEventHandler(imageManager_TextSearchCompleted);

                icImageManager.ErrorOccurred += new ICImageManager.ErrorOccurredEventHandler(imageManager_ErrorOccurred);
                icImageManager.PageChanged += new ICImageManager.PageChangedDelegate(ImageManager_PageChanged);
                icImageManager.PageRequested += new ICImageManager.PageRequestedEventHandler(ImageManager_PageRequested);
                icImageManager.ImageManagerCreated += new ICImageManager.ImageManagerCreatedEventHandler(imageManager_ImageManagerCreated);
                icImageManager.ImageManagerCreated += new ICImageManager.ImageManagerCreatedEventHandler(ImageManager_ImageManagerCreated);
                icImageManager.PageCollectionChanged += new ICImageManager.PageCollectionChangedDelegate(imageManager_PageCollectionChanged);
                icImageManager.PagePreviewRequested += new ICImageManager.PagePreviewRequestedEventHandler(ImageManager_PagePreviewRequested);
                icImageManager.BatchCompleted += new ICImageManager.BatchCompletedEventHandler(imageManager_BatchCompleted);
                icImageManager.BatchItemFinished += new ICImageManager.BatchItemFinishedEventHandler(imageManager_BatchItemFinished);
                icImageManager.ProcessingStatus += new ICImageManager.ProcessingStatusEventHandler(imageManager_ProcessingStatus);
            }
        }

        void imageManager_PageCollectionChanged(object sender, ImageCollectionChangedEventArgs e)
        {
            int pagePosition = e.PagePosition;
            int totalPages = e.TotalPages;

            // A negative position with neither a stream nor a bitmap means the collection was
            // cleared. The cached imageSource is dropped, and drawingStream is closed, disposed and released.
            if (e.PagePosition < 0 && e.ImageStream == null && e.ImageBitmap == null)
            {
                if (imageSource != null)
                    imageSource = null;

                if (drawingStream != null)
                {
                    drawingStream.Close();
                    drawingStream.Dispose();
                    drawingStream = null;
                }

                return;
            }

            // A position of -1 is treated as a single page: position 0 of 1 page.
            if (e.PagePosition == -1)
            {
                pagePosition = 0;
                totalPages = 1;
            }
            else if (e.PagePosition == -2)
            {
                pagePosition = pageIndex;
                totalPages = pageCount;
            }

            // The event args are kept in a field so the deferred UI call can read them.
            collectionChangedArgs = e;
            try
            {
                this.UIThreadBeginInvoke(() =>
                    {
                        OnPageCollectionChanged(collectionChangedArgs);
                    });
            }
            catch (Exception exp)
            {
                if (ErrorOccurred != null)
                {
                    ErrorOccurred(this, u.fc(-819938872), u.fc(-819937363), exp.Message);
                    LogError(exp.Message);
                }
            }
        }

        private void imageManager_BatchItemFinished(object sender, int totalPages, int page)
        {
            this.UIThreadBeginInvoke(() =>
                {
                });
        }

        void imageManager_LoadFast(object sender)
        {
            this.UIThreadBeginInvoke(() => LoadAllAccordingNewImage());
        }

        private void imageManager_ProcessingStatus(object sender, ICProcessingStatusEventArgs e)
        {
            this.UIThreadBeginInvoke(() =>
                {
                    OnProcessingStatus(e);
                });
        }

        private void imageManager_ErrorOccurred(object sender, ImageErrorEventArgs e)
        {
            this.UIThreadBeginInvoke(() =>
                {
                    if (ErrorOccurred != null)
                        ErrorOccurred(this, e.ClassName, e.MethodName, e.ErrorDescription);
                    LogError(e.ErrorDescription);
                });
        }

        /// <summary>
        /// When imageSource is set, its size is computed once and cached in imageSize. After that, imageSize is returned
        /// until it is cleared.
        /// </summary>
        internal System.Drawing.Size GetImageViewerSize()
        {
            if (imageSource != null)
            {
                if (imageSize.IsEmpty)
                    imageSize = new System.Drawing.Size((int)imageSource.Width, (int)imageSource.Height);

                return imageSize;
            }

            // Otherwise the size comes from the current page's properties. Any failure, such as no
            // manager or a page out of range, gives an empty Size.
            try
            {
                return new System.Drawing.Size(imageManager.ICImage.ImagePages[Page].ImagePageProperties.Width, imageManager.ICImage.ImagePages[Page].ImagePageProperties.Height);
            }
            catch
            {
                return new System.Drawing.Size();
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Enables or disables the asynchronous background Work.")]
        [Obsolete("This property is deprecated and it will be removed in a future version. Please use the async methods instead.")]
        [DefaultValue(true)]
        public bool EnableAsynchronousWork
        {
            get
            {
                return enableAsynchronousWork;
            }
            set
            {
                enableAsynchronousWork = value;
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Gets the Image Manager object.")]
        [DefaultValue((string)null)]
        public ICImageManager ImageManager
        {
            get
            {
                return imageManager;
            }
        }

        [Category("ImgEdit IO")]
        [Description("Gets or sets the image file path.")]
        public String ImageFilePath
        {
            get
            {
                // The value is returned with ToString. If the property holds null, this getter
                // throws.
                return GetValue(ImageFilePathProperty).ToString();
            }
            set
            {
                SetValue(ImageFilePathProperty, value);
            }
        }

        [Category("ImgEdit")]
        [Description("Gets or sets the displayed image page number.")]
        [DefaultValue(0)]
        public int Page
        {
            get
            {
                return pageIndex;
            }
            set
            {
                // Setting Page goes through DisplayPage, which loads and shows the page. The
                // getter only returns the cached index pageIndex.
                displayImage(value, true);
            }
        }

        [Category("ImgEdit")]
        [Description("Gets or sets the displayed image page label.")]
        [DefaultValue("")]
        public string PageLabel
        {
            get
            {
                // Out-of-range indexes, including -1 after a delete, give an empty label.
                if (isPageNumberValid(pageIndex))
                {
                    return imageManager.ICImage.ImagePages[pageIndex].PageLabel;
                }
                return string.Empty;
            }
            set
            {
                ChangePageLabel(value);
            }
        }

        [Category("ImgEdit")]
        [Description("Gets or sets the displayed image fit.")]
        [DefaultValue(ICImageFit.OriginalSize)]
        public ICImageFit Fit
        {
            get
            {
                return imageFit;
            }
            set
            {
                // The fit is always stored, but it is applied only when an image is loaded.
                imageFit = value;
                if (isBitmapLoaded())
                {
                    FitTo(imageFit, true);
                }
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets the number of pages of the displayed image.")]
        [DefaultValue(0)]
        public int PageCount
        {
            get
            {
                // The engine's count is right as soon as a load returns; pageCount follows it
                // only through queued dispatcher calls.
                return imageManager != null ? imageManager.PageCount : pageCount;
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets the current displayed image zoom value.")]
        [DefaultValue(0.5)]
        public double GetImageZoom
        {
            get
            {
                return displayResolution;
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets or sets the selected page number.")]
        [DefaultValue(0)]
        public int SelectedPage
        {
            get
            {
                return pageIndex;
            }
            set
            {
                SelectedPageIndex(value);
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets or sets the control scroll position.")]
        public System.Windows.Point ScrollPosition
        {
            get
            {
                if (scrollViewer != null)
                    return new System.Windows.Point(scrollViewer.HorizontalOffset, scrollViewer.VerticalOffset);
                return default(System.Windows.Point);
            }
            set
            {
                if (scrollViewer != null)
                {
                    // Layout is updated first so the scroll extents match the current zoom before
                    // the offsets are set.
                    scrollViewer.UpdateLayout();
                    // The offsets are image coordinates scaled by the zoom. For example, X = 100
                    // at zoom 2 scrolls to 200. The getter returns the raw scroller offsets
                    // without dividing by the zoom, so reading the value and writing it back is
                    // not a round trip unless the zoom is 1.
                    scrollViewer.ScrollToHorizontalOffset(value.X * displayResolution);
                    scrollViewer.ScrollToVerticalOffset(value.Y * displayResolution);
                }
            }
        }

        [Category("ImgEdit")]
        [Description("Gets or sets the image selection type.")]
        [DefaultValue(ICSelectionType.None)]
        public ICSelectionType EnableSelectionType
        {
            get
            {
                return selectionType;
            }
            set
            {
                // Returning to selection drawing resets the cursor, clears any selection rectangle
                // and resets isPanning.
                if (value == ICSelectionType.None)
                {
                    this.imageControl.Cursor = Cursors.Arrow;
                    ClearSelectionRectangle();
                    isPanning = false;
                }
                else
                {
                    if (value == ICSelectionType.HandPan)
                        this.imageControl.Cursor = Cursors.Hand;
                    else if (value == ICSelectionType.MagnifyingGlass)
                        this.imageControl.Cursor = Cursors.Arrow;
                    else if (value == ICSelectionType.TextSelection)
                        OCRSelectedPage();
                    else
                        this.imageControl.Cursor = Cursors.Cross;
                }

                // Any type other than the magnifying glass stops the magnifier, so it never stays
                // visible after switching.
                if (value != ICSelectionType.MagnifyingGlass)
                    StopMagnifier();

                selectionType = value;
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets the has selection rectangle value.")]
        [DefaultValue(false)]
        public bool HasSelectionRectangle
        {
            get
            {
                return hasSelection;
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets the selection rectangle values.")]
        [DefaultValue((string)null)]
        public SelectionEventArgs SelectionRectangle
        {
            get
            {
                return selectionArgs;
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Gets or set the enable continuous selection value.")]
        [DefaultValue(false)]
        internal bool EnableContinuousSelection
        {
            get
            {
                return enableContinuousSelection;
            }
            set
            {
                enableContinuousSelection = value;
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets or sets the image page preview size.")]
        public System.Windows.Size PagePreviewSize
        {
            get
            {
                return pagePreviewSize;
            }
            set
            {
                pagePreviewSize = value;
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets the value if the loaded image has being changed.")]
        [DefaultValue(false)]
        public bool IsImageDirty
        {
            get
            {
                // With no manager, this reports false.
                if (imageManager != null)
                    return imageManager.IsImageDirty;
                return false;
            }
        }

        [Category("ImgEdit Output")]
        [Description("Gets or sets the output image format.")]
        public ICImageOutputFormat SaveImageFormat
        {
            get
            {
                return outputFormat;
            }
            set
            {
                outputFormat = value;
            }
        }

        [Category("ImgEdit Output")]
        [Description("Gets or sets the output image compression.")]
        public ICPritaRiaression SavePritaRiaression
        {
            get
            {
                return compression;
            }
            set
            {
                compression = value;
            }
        }

        [Category("ImgEdit Output")]
        [Description("Gets or sets the output image save page option.")]
        public ICImageSavePageOptions SavePageOptions
        {
            get
            {
                return savePageOptions;
            }
            set
            {
                savePageOptions = value;
            }
        }
    }
}
