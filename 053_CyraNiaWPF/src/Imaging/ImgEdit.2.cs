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
            ij = hg.ICImage.ImagePagesCount;
            ik = -1;

            // If the reported page is between 1 and the new page count, the page before it is
            // shown. Otherwise, including 0, the reported value is used as it is. For example,
            // with page 3 and 5 pages left, page index 2 is shown.
            if (page > 0 && page <= ij)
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
                    if (hd != null)
                        hd.Source = ImageManager.GetPageBitmapSource(page, true, null, false);

                    if (providerPageWords != null)
                    {
                        hh.ICImage.LoadPageWords(hh.ICImage.ImagePages[page], providerPageWords);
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
                if (mb != null)
                {
                    // The error callback gets an empty title and null details here, unlike the
                    // other handlers, which pass a title, a message and the exception text.
                    this.UIThreadBeginInvoke(() => mb(this, string.Empty, null, null));
                    OnErrorOccurred(exp.Message);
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
                    if (hd != null)
                        hd.Source = ImageManager.GetPageBitmapSource(page, true, null, true);

                    if (providerPageWords != null)
                    {
                        hh.ICImage.LoadPageWords(hh.ICImage.ImagePages[page], providerPageWords);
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
                if (mb != null)
                {
                    this.UIThreadBeginInvoke(() => mb(this, string.Empty, null, null));
                    OnErrorOccurred(exp.Message);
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
                    if (hd != null)
                        hd.Source = ImageManager.GetPageBitmapSource(page, true, null, true);

                    if (providerPageWords != null)
                    {
                        hh.ICImage.LoadPageWords(hh.ICImage.ImagePages[page], providerPageWords);
                    }
                }
            });
        }

        void imageManager_SaveFinished(object sender, CyraNia.Imaging.ICImageOutputResult res)
        {
            // The result is copied into a field on the calling thread, so OnInvokeImageSaved can
            // read it later on the UI thread.
            jb = new ImageSavedOutputEventArgs();
            jb.OutputAnnotations = res.OutputAnnotations;
            jb.OutputByteArray = res.OutputByteArray;
            jb.OutputFileName = res.OutputFileName;
            jb.OutputMemoryStream = res.OutputMemoryStream;
            jb.PageCount = res.PageCount;
            jb.PagePosition = res.PagePosition;
            this.UIThreadBeginInvoke(() =>
                {
                    OnInvokeImageSaved();
                });
        }

        void imageManager_ScreenCaptureCompleted(object sender, bool captureActive)
        {
            // This handler unsubscribes itself, so it runs once per capture. To catch the next
            // capture, the caller has to subscribe again.
            hg.ScreenCaptureCompleted -= imageManager_ScreenCaptureCompleted;
            if (ly != null)
                ly(this, captureActive);
        }

        private void imageManager_BatchCompleted(object sender, int totalPages)
        {
            try
            {
                this.UIThreadBeginInvoke(() =>
                    {
                        // After a batch, the displayed bitmap is cleared and the view goes back to
                        // the first page.
                        if (hd != null)
                            hd.Source = null;
                        Page = 0;
                    });
            }
            catch (Exception exp)
            {
                if (mb != null)
                {
                    mb(this, u.fc(-819938872), u.fc(-819939262), exp.Message);
                    OnErrorOccurred(exp.Message);
                }
                OnErrorOccurred(exp.Message);
            }
        }

        void imageManager_OCRCompleted(object sender, ImageOCRZone ocrZone, bool isCurrentPage)
        {
            if (isCurrentPage)
            {
                // The image is redrawn only when recognition ran on the current page, and it uses
                // the current page index ik rather than a page number passed in.
                this.UIThreadBeginInvoke(() => hd.Source = hg.GetPageBitmapSource(pageNumber: ik, addAnnotation: true));
            }
            try
            {
                this.UIThreadBeginInvoke(() => LoadAllAccordingNewImage());
            }
            catch (Exception exp)
            {
                if (mb != null)
                {
                    mb(this, u.fc(-819938872), u.fc(-819939225), exp.Message);
                    OnErrorOccurred(exp.Message);
                }
            }
        }

        void imageManager_OCRZoneCompleted(object sender, int pageNumber, ICImageWordList pageWords, bool isCurrentPage)
        {
            if (isCurrentPage)
            {
                this.UIThreadBeginInvoke(() => hd.Source = hg.GetPageBitmapSource(pageNumber: ik, addAnnotation: true));
            }
            try
            {
                this.UIThreadBeginInvoke(() => LoadAllAccordingNewImage());
            }
            catch (Exception exp)
            {
                if (mb != null)
                {
                    mb(this, u.fc(-819938872), u.fc(-819937400), exp.Message);
                    OnErrorOccurred(exp.Message);
                }
            }
        }

        void imageManager_ImageManagerCreated(object sender, ICImageManager icImageManager)
        {
            // A newly created manager is not used straight away. It is adopted only once it raises
            // ImageManagerActivated.
            hh = icImageManager;
            hh.ImageManagerActivated += imageManager_ImageManagerActivated;
        }

        private void imageManager_ImageManagerActivated(object sender)
        {
            // The sender becomes the active manager. The subscription is removed so that
            // activation is handled only once.
            hh = sender as ICImageManager;
            if (hh == null)
                return;

            hh.ImageManagerActivated -= imageManager_ImageManagerActivated;
            // The handlers move from the old manager to the new one: first detach, then swap, then
            // attach. Doing it in another order would leave handlers on the old manager, or attach
            // them twice to the new one.
            if (hg != null)
            {
                RegisterImageManager(hg, false);
                hg = hh;
                RegisterImageManager(hg, true);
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
                icImageManager.InsertedPage -= imageManager_InsertedPage;
                icImageManager.InsertedPageFinished -= imageManager_InsertedPageFinished;
                icImageManager.AppendedPage -= imageManager_AppendedPage;
                icImageManager.AppendedPageFinished -= imageManager_AppendedPageFinished;
                icImageManager.DeletedPageFinished -= imageManager_DeletedPageFinished;

                icImageManager.OCRCompleted -= imageManager_OCRCompleted;
                icImageManager.OCRZoneCompleted -= imageManager_OCRZoneCompleted;
                icImageManager.OCRProgress -= imageManager_OCRProgress;
                icImageManager.TextReaderCompleted -= imageManager_TextReaderCompleted;
                icImageManager.TextZoneReaderCompleted -= imageManager_TextZoneReaderCompleted;
                icImageManager.TextSearchCompleted -= imageManager_TextSearchCompleted;

                icImageManager.PageChanged -= imageManager_PageChanged;
                icImageManager.PageRequested -= imageManager_PageRequested;
                icImageManager.ErrorOccurred -= imageManager_ErrorOccurred;
                icImageManager.ImageManagerCreated -= imageManager_ImageManagerCreated;
                icImageManager.PageCollectionChanged -= imageManager_PageCollectionChanged;
                icImageManager.PagePreviewRequested -= imageManager_PagePreviewRequested;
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
                icImageManager.ErrorTraceOutputType = this.ErrorTraceOutputType;

                icImageManager.PageLoaded += new ICImageManager.PageLoadedDelegate(imageManager_PageLoaded);
                icImageManager.PageSaved += new ICImageManager.PageSavedDelegate(imageManager_PageSaved);
                icImageManager.LoadFinished += new ICImageManager.LoadFinishedDelegate(imageManager_LoadFast);

                icImageManager.SaveFinished += new ICImageManager.SaveFinishedDelegate(imageManager_SaveFinished);
                icImageManager.InsertedPage += new ICImageManager.InsertedPageDelegate(imageManager_InsertedPage);
                icImageManager.InsertedPageFinished += new ICImageManager.InsertedPageFinishedDelegate(imageManager_InsertedPageFinished);
                icImageManager.AppendedPage += new ICImageManager.AppendedPageDelegate(imageManager_AppendedPage);
                icImageManager.AppendedPageFinished += new ICImageManager.AppendedPageFinishedDelegate(imageManager_AppendedPageFinished);
                icImageManager.DeletedPageFinished += new ICImageManager.DeletedPageFinishedDelegate(imageManager_DeletedPageFinished);

                icImageManager.OCRCompleted += new ICImageManager.OCRCompletedEventHandler(imageManager_OCRCompleted);
                icImageManager.OCRZoneCompleted += new ICImageManager.OCRZoneCompletedEventHandler(imageManager_OCRZoneCompleted);
                icImageManager.OCRProgress += new ICImageManager.OCRProgressEventHandler(imageManager_OCRProgress);
                icImageManager.TextReaderCompleted += new ICImageManager.TextReaderCompletedEventHandler(imageManager_TextReaderCompleted);
                icImageManager.TextZoneReaderCompleted += new ICImageManager.TextZoneReaderCompletedEventHandler(imageManager_TextZoneReaderCompleted);
                icImageManager.TextSearchCompleted += new ICImageManager.TextSearchCompletedEventHandler(imageManager_TextSearchCompleted);

                icImageManager.ErrorOccurred += new ICImageManager.ErrorOccurredEventHandler(imageManager_ErrorOccurred);
                icImageManager.PageChanged += new ICImageManager.PageChangedDelegate(imageManager_PageChanged);
                icImageManager.PageRequested += new ICImageManager.PageRequestedEventHandler(imageManager_PageRequested);
                icImageManager.ImageManagerCreated += new ICImageManager.ImageManagerCreatedEventHandler(imageManager_ImageManagerCreated);
                icImageManager.PageCollectionChanged += new ICImageManager.PageCollectionChangedDelegate(imageManager_PageCollectionChanged);
                icImageManager.PagePreviewRequested += new ICImageManager.PagePreviewRequestedEventHandler(imageManager_PagePreviewRequested);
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
            // cleared. The cached kp is dropped, and ko is closed, disposed and released.
            if (e.PagePosition < 0 && e.ImageStream == null && e.ImageBitmap == null)
            {
                if (kp != null)
                    kp = null;

                if (ko != null)
                {
                    ko.Close();
                    ko.Dispose();
                    ko = null;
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
                pagePosition = ik;
                totalPages = ij;
            }

            // The event args are kept in a field so the deferred UI call can read them.
            kr = e;
            try
            {
                this.UIThreadBeginInvoke(() =>
                    {
                        OnPageCollectionChanged(kr);
                    });
            }
            catch (Exception exp)
            {
                if (mb != null)
                {
                    mb(this, u.fc(-819938872), u.fc(-819937363), exp.Message);
                    OnErrorOccurred(exp.Message);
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
                    if (mb != null)
                        mb(this, e.TraceFileName, e.Exception, e.Message);
                    OnErrorOccurred(e.Message);
                });
        }

        /// <summary>
        /// When kp is set, its size is computed once and cached in kq. After that, kq is returned
        /// until it is cleared.
        /// </summary>
        internal System.Drawing.Size GetImageViewerSize()
        {
            if (kp != null)
            {
                if (kq.IsEmpty)
                    kq = new System.Drawing.Size((int)kp.Width, (int)kp.Height);

                return kq;
            }

            // Otherwise the size comes from the current page's properties. Any failure, such as no
            // manager or a page out of range, gives an empty Size.
            try
            {
                return new System.Drawing.Size(hg.ICImage.ImagePages[Page].ImagePageProperties.Width, hg.ICImage.ImagePages[Page].ImagePageProperties.Height);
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
                return la;
            }
            set
            {
                la = value;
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
                return hg;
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
                return ik;
            }
            set
            {
                // Setting Page goes through DisplayPage, which loads and shows the page. The
                // getter only returns the cached index ik.
                DisplayPage(value, true);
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
                if (IsPageInRage(ik))
                {
                    return hg.ICImage.ImagePages[ik].PageLabel;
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
                return il;
            }
            set
            {
                // The fit is always stored, but it is applied only when an image is loaded.
                il = value;
                if (ImageIsLoaded())
                {
                    FitImageType();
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
                return ij;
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
                return im;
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
                return ik;
            }
            set
            {
                SelectPage(value);
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets or sets the control scroll position.")]
        public System.Windows.Point ScrollPosition
        {
            get
            {
                if (hb != null)
                    return new System.Windows.Point(hb.HorizontalOffset, hb.VerticalOffset);
                return default(System.Windows.Point);
            }
            set
            {
                if (hb != null)
                {
                    // Layout is updated first so the scroll extents match the current zoom before
                    // the offsets are set.
                    hb.UpdateLayout();
                    // The offsets are image coordinates scaled by the zoom. For example, X = 100
                    // at zoom 2 scrolls to 200. The getter returns the raw scroller offsets
                    // without dividing by the zoom, so reading the value and writing it back is
                    // not a round trip unless the zoom is 1.
                    hb.ScrollToHorizontalOffset(value.X * im);
                    hb.ScrollToVerticalOffset(value.Y * im);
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
                return hs;
            }
            set
            {
                // Returning to selection drawing resets the cursor, clears any selection rectangle
                // and resets ig.
                if (value == ICSelectionType.None)
                {
                    this.hd.Cursor = Cursors.Arrow;
                    ClearSelectionRectangle();
                    ig = false;
                }
                else
                {
                    if (value == ICSelectionType.HandPan)
                        this.hd.Cursor = Cursors.Hand;
                    else if (value == ICSelectionType.MagnifyingGlass)
                        this.hd.Cursor = Cursors.Arrow;
                    else if (value == ICSelectionType.TextSelection)
                        SetUpTextEditing();
                    else
                        this.hd.Cursor = Cursors.Cross;
                }

                // Any type other than the magnifying glass stops the magnifier, so it never stays
                // visible after switching.
                if (value != ICSelectionType.MagnifyingGlass)
                    StopDisplayMagnifyingGlass();

                hs = value;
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
                return hu;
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
                return ht;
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
                return hw;
            }
            set
            {
                hw = value;
            }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets or sets the image page preview size.")]
        public System.Windows.Size PagePreviewSize
        {
            get
            {
                return lb;
            }
            set
            {
                lb = value;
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
                if (hg != null)
                    return hg.IsImageDirty;
                return false;
            }
        }

        [Category("ImgEdit Output")]
        [Description("Gets or sets the output image format.")]
        public ICImageOutputFormat SaveImageFormat
        {
            get
            {
                return io;
            }
            set
            {
                io = value;
            }
        }

        [Category("ImgEdit Output")]
        [Description("Gets or sets the output image compression.")]
        public ICPritaRiaression SavePritaRiaression
        {
            get
            {
                return ip;
            }
            set
            {
                ip = value;
            }
        }

        [Category("ImgEdit Output")]
        [Description("Gets or sets the output image save page option.")]
        public ICImageSavePageOptions SavePageOptions
        {
            get
            {
                return iq;
            }
            set
            {
                iq = value;
            }
        }
    }
}
