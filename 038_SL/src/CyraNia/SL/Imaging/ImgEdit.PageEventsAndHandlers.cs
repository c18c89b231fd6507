using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CyraNia.Environment;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;

namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// ImgEdit: the image and page events, the template, the mouse and the handlers of the
    /// messages the image service pushes.
    /// </summary>
    public partial class ImgEdit : Control, IDisposable
    {
        #region Image and Page Events

        /// <summary>
        /// Occurs when a image file is loaded.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when a image file is loaded.")]
        public event ImageLoadedEventHandler ImageLoaded
        {
            add { imageLoadedHandler += value; }
            remove { imageLoadedHandler -= value; }
        }

        /// <summary>
        /// Occurs when the image is changed.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when the image is changed.")]
        public event ImageChangedDelegate ImageChanged
        {
            add { imageChangedHandler += value; }
            remove { imageChangedHandler -= value; }
        }

        /// <summary>
        /// Occurs when the image is saved.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when the image is saved.")]
        public event ImageSavedEventHandler ImageSaved
        {
            add { imageSavedHandler += value; }
            remove { imageSavedHandler -= value; }
        }

        /// <summary>
        /// Occurs when the image annotations are saved.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when the image annotations are saved.")]
        public event AnnotationsSavedEventHandler AnnotationsSaved
        {
            add { annotationsSavedHandler += value; }
            remove { annotationsSavedHandler -= value; }
        }

        /// <summary>
        /// Occurs when the image is closed.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when the image is closed.")]
        public event ImageClosedEventHandler ImageClosed
        {
            add { imageClosedHandler += value; }
            remove { imageClosedHandler -= value; }
        }

        /// <summary>
        /// Occurs when a image page is loaded.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when a image page is loaded.")]
        public event PageLoadedEventHandler PageLoaded
        {
            add { pageLoadedHandler += value; }
            remove { pageLoadedHandler -= value; }
        }

        /// <summary>
        /// Occurs when a image page is changed.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when a image page is changed.")]
        public event PageChangedDelegate PageChanged
        {
            add { pageChangedHandler += value; }
            remove { pageChangedHandler -= value; }
        }

        /// <summary>
        /// Occurs when a image page is displayed.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when a image page is displayed.")]
        public event PageDisplayedDelegate PageDisplayed
        {
            add { pageDisplayedHandler += value; }
            remove { pageDisplayedHandler -= value; }
        }

        /// <summary>
        /// Occurs when the displayed page is repainted.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when the displayed page is repainted.")]
        public event PageRepaintedEventHandler PageRepainted
        {
            add { pageRepaintedHandler += value; }
            remove { pageRepaintedHandler -= value; }
        }

        /// <summary>
        /// Occurs when the displayed page is navigated to another page.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when the displayed page is navigated to another page.")]
        public event PageNavigatedEventHandler PageNavigated
        {
            add { pageNavigatedHandler += value; }
            remove { pageNavigatedHandler -= value; }
        }

        #endregion

        #region Template

        /// <summary>
        /// Takes the parts of the control template: PART_Grid, PART_ScrollViewer, PART_Border,
        /// PART_ImageContainer and PART_Image.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.rootGrid = this.GetTemplateChild("PART_Grid") as Grid;
            if (this.rootGrid == null)
                throw new Exception("Unable to initialize PART_Grid.");

            this.scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            if (this.scrollViewer == null)
                throw new Exception("Unable to initialize PART_ScrollViewer.");

            this.imageBorder = this.GetTemplateChild("PART_Border") as Border;
            if (this.imageBorder == null)
                throw new Exception("Unable to initialize PART_Border.");

            this.imageCanvas = this.GetTemplateChild("PART_ImageContainer") as Canvas;
            if (this.imageCanvas == null)
                throw new Exception("Unable to initialize PART_ImageContainer.");

            this.pageImage = this.GetTemplateChild("PART_Image") as Image;
            if (this.pageImage == null)
                throw new Exception("Unable to initialize PART_Image.");

            this.pageImage.MouseLeftButtonDown += new MouseButtonEventHandler(this.ImageEditViewer_MouseLeftButtonDown);
            this.imageBorder.MouseWheel += new MouseWheelEventHandler(this.ImageEditBorder_MouseWheel);
            // Move and release are taken on the control, which captures the mouse while a tool
            // drags.
            this.MouseMove -= new MouseEventHandler(this.ImageEditViewer_MouseMove);
            this.MouseMove += new MouseEventHandler(this.ImageEditViewer_MouseMove);
            this.MouseLeftButtonUp -= new MouseButtonEventHandler(this.ImageEditViewer_MouseLeftButtonUp);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(this.ImageEditViewer_MouseLeftButtonUp);
            // A selection type set before the template existed gets its cursor and magnifier now.
            this.EnableSelectionType = this.selectionType;
        }

        #endregion

        #region Mouse

        /// <summary>
        /// Hands the press to the host, then to the tool of the selection type.
        /// </summary>
        private void ImageEditViewer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.mouseLeftButtonDownHandler != null)
                this.mouseLeftButtonDownHandler(this, e);

            if (!this.IsReadyToSelect())
                return;

            switch (this.selectionType)
            {
                case ICSelectionType.Selection:
                case ICSelectionType.ZoomSelection:
                case ICSelectionType.ClearSelection:
                case ICSelectionType.CropSelection:
                case ICSelectionType.AnnotationSelection:
                    this.SelectionMouseLeftButtonDown(sender, e);
                    break;
                case ICSelectionType.HandPan:
                    this.HandPanMouseLeftButtonDown(sender, e);
                    break;
                case ICSelectionType.MagnifyingGlass:
                    this.MagnifyingMouseLeftButtonDown(sender, e);
                    break;
                case ICSelectionType.TextSelection:
                    this.TextSelectionMouseLeftButtonDown(sender, e);
                    break;
            }
        }

        private void ImageEditViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.IsReadyToSelect())
                return;

            switch (this.selectionType)
            {
                case ICSelectionType.Selection:
                case ICSelectionType.ZoomSelection:
                case ICSelectionType.ClearSelection:
                case ICSelectionType.CropSelection:
                case ICSelectionType.AnnotationSelection:
                    this.SelectionMouseMove(e);
                    break;
                case ICSelectionType.HandPan:
                    this.HandPanMouseMove(e);
                    break;
                case ICSelectionType.MagnifyingGlass:
                    if (this.magnifierImage != null && this.magnifierImage.Visibility == Visibility.Visible)
                        this.MagnifyingMouseMove(e);
                    break;
                case ICSelectionType.TextSelection:
                    this.TextSelectionMouseMove(e);
                    break;
            }
        }

        private void ImageEditViewer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            switch (this.selectionType)
            {
                case ICSelectionType.Selection:
                case ICSelectionType.ZoomSelection:
                case ICSelectionType.ClearSelection:
                case ICSelectionType.CropSelection:
                case ICSelectionType.AnnotationSelection:
                    this.SelectionMouseLeftButtonUp(e);
                    break;
                case ICSelectionType.HandPan:
                    this.HandPanMouseLeftButtonUp(e);
                    break;
                case ICSelectionType.MagnifyingGlass:
                    if (this.magnifierImage != null)
                        this.MagnifyingMouseLeftButtonUp(e);
                    break;
                case ICSelectionType.TextSelection:
                    this.TextSelectionMouseLeftButtonUp(e);
                    break;
            }
        }

        /// <summary>
        /// The wheel over the page zooms in (away from the user) or out.
        /// </summary>
        private void ImageEditBorder_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
                this.MoreZoom();
            else
                this.LessZoom();
            e.Handled = true;
        }

        #endregion

        #region Processor Handlers

        /// <summary>
        /// The service has opened the session: the reconnection count starts again, the server's
        /// files folder is kept and the license the service sends is read.
        /// </summary>
        protected void Processor_ConnectionStarted(MessageData obj)
        {
            this.connectionStatus = ICConnectionStatus.Connected;
            this.reconnectAttempts = 0;
            this.SetServerFilesFolder(obj.FolderFilesPath);

            try
            {
                if (!LicenseInstance.LicensePresent && obj.SecurityValues != null && obj.SecurityValues.ClientLicense != null)
                    new ClientSecurity(this).GetInformation(obj.SecurityValues.ClientLicense);

                if (rootGrid != null && (!LicenseInstance.LicensePresent || LicenseInstance.Products.Contains("ImageView") == false))
                    ShowLicenseNotice();
            }
            catch { }

            if (this.connectionStatusChangedHandler != null)
                this.connectionStatusChangedHandler(this, ICConnectionStatus.Connected);
        }

        protected void Processor_ConnectionEnded(object sender, EventArgs e)
        {
            this.connectionStatus = ICConnectionStatus.NotConnected;

            if (this.connectionStatusChangedHandler != null)
                this.connectionStatusChangedHandler(this, ICConnectionStatus.NotConnected);
        }

        protected void Processor_ConnectionPing(object sender, EventArgs e)
        {
            if (this.connectionStatusChangedHandler != null)
                this.connectionStatusChangedHandler(this, ICConnectionStatus.ConnectionPing);
        }

        /// <summary>
        /// The receiver reports from its own thread; the control handles the loss on its
        /// dispatcher.
        /// </summary>
        protected void Pusher_ConnectionError(string ErrorDescription)
        {
            this.Dispatcher.BeginInvoke(delegate
            {
                this.HandleConnectionError();
            });
        }

        /// <summary>
        /// Image and page data. The service pushes its other replies under the same action, so
        /// information, page management and save replies are handed on to their handlers.
        /// </summary>
        protected void Processor_ProcessReceivedData(MessageData obj)
        {
            if (obj.ResponseInformationType != MessageData.InformationType.None)
            {
                this.Processor_ProcessInformationData(obj);
                return;
            }

            if (obj.ImageManagementType != MessageData.ManagementType.None)
            {
                this.HandleImageManagement(obj);
                return;
            }

            if (obj.OutputValues != null && (obj.OutputValues.SaveFinished || obj.OutputValues.ImageOutput != null))
            {
                this.Processor_ProcessSavedData(obj);
            }

            if (obj.ImageObject != null)
            {
                this.HandleImageMessage(obj);
            }
            else if (obj.ImagePage != null)
            {
                if (obj.ImageEvent == MessageData.ImageEventType.PageChanged)
                {
                    this.HandlePageUpdatedMessage(obj);
                }
                else
                {
                    this.HandlePageMessage(obj);

                    if (this.pageCachedHandler != null)
                        this.pageCachedHandler(this, obj.ImagePage.PagePosition);
                }
            }
        }

        /// <summary>
        /// Replies of append, insert, delete, move and replace.
        /// </summary>
        private void HandleImageManagement(MessageData obj)
        {
            switch (obj.ImageManagementType)
            {
                case MessageData.ManagementType.AppendPage:
                    this.HandlePageMessage(obj);
                    break;

                case MessageData.ManagementType.InsertPage:
                    this.HandlePageInsertedMessage(obj);
                    break;

                case MessageData.ManagementType.ReplacePage:
                    this.HandlePageUpdatedMessage(obj);
                    break;

                case MessageData.ManagementType.DeletePage:
                    this.pageCount = obj.PageCount;
                    this.image.ImagePages.RemoveAt(obj.ImageManagement.Page);
                    this.image.ImagePagesCount = this.pageCount;
                    this.NumberPages(this.image);
                    if (this.currentPage >= this.pageCount)
                        this.currentPage = this.pageCount - 1;
                    this.HookImageEvents(this.image);
                    if (this.pageDisplayedHandler != null)
                        this.pageDisplayedHandler(this, this.currentPage);
                    break;

                case MessageData.ManagementType.MovePage:
                    ICImage.ICImagePage movedPage = this.image.ImagePages[obj.ImageManagement.SourcePage];
                    this.image.ImagePages.RemoveAt(obj.ImageManagement.SourcePage);
                    this.image.ImagePages.Insert(obj.ImageManagement.TargetPage, movedPage);
                    this.NumberPages(this.image);
                    this.HookImageEvents(this.image);
                    if (this.pageDisplayedHandler != null)
                        this.pageDisplayedHandler(this, this.currentPage);
                    break;
            }

            // The last reply of a page management job says the image has changed.
            if (obj.ImageEvent == MessageData.ImageEventType.ImageChanged && this.imageChangedHandler != null)
                this.imageChangedHandler(this);
        }

        /// <summary>
        /// Server files lists, errors, OCR results and text search results.
        /// </summary>
        protected void Processor_ProcessInformationData(MessageData obj)
        {
            switch (obj.ResponseInformationType)
            {
                case MessageData.InformationType.ServerFolderFiles:
                    this.RaiseServerFilesListed(obj.FolderFiles);
                    if (this.workingFinishedHandler != null)
                        this.workingFinishedHandler(this);
                    break;

                case MessageData.InformationType.ErrorInformation:
                    // Errors of the other controls sharing this connection are theirs.
                    if (obj.ResponseProductType == MessageData.ProductType.SLImgEdit || obj.ResponseProductType == MessageData.ProductType.All)
                    {
                        if (this.errorOccurredHandler != null)
                            this.errorOccurredHandler(this, "ImgEdit", obj.ErrorMethodName, obj.ErrorMessage);
                        if (this.workingFinishedHandler != null)
                            this.workingFinishedHandler(this);
                    }
                    break;

                case MessageData.InformationType.OCRResultInformation:
                    this.HandleOCRMessage(obj.ImageOCRValues);
                    break;

                case MessageData.InformationType.TextSearchResultInformation:
                    this.OnMessageReceived(obj);
                    break;
            }
        }

        /// <summary>
        /// A zone result goes to OCRZoneCompleted; a page result is kept as the page's words and
        /// goes to OCRCompleted.
        /// </summary>
        private void HandleOCRMessage(ICImageOCRValues ocrValues)
        {
            if (ocrValues.ZoneID > 0)
            {
                if (this.ocrZoneCompletedHandler != null)
                    this.ocrZoneCompletedHandler(this, ocrValues.SelectedPage, ocrValues.ZoneID, this.ToLibraryWordList(ocrValues.OCRPageResult));
            }
            else
            {
                if (ocrValues.OCRPageResult != null && ocrValues.SelectedPage < this.image.ImagePages.Count)
                    this.image.ImagePages[ocrValues.SelectedPage].PageWordList = ocrValues.OCRPageResult;

                if (this.ocrCompletedHandler != null)
                    this.ocrCompletedHandler(this, ocrValues.SelectedPage, this.ToLibraryWordList(ocrValues.OCRPageResult));
            }

            if (this.workingProgressHandler != null)
                this.workingProgressHandler(this, ocrValues.ProcessedTotal, ocrValues.ProcessedItem);

            if (ocrValues.OCRFinished)
            {
                // The OCR that text selection started has its words now.
                if (this.isOcrBusy)
                {
                    this.isOcrBusy = false;
                    this.Cursor = Cursors.IBeam;
                }

                if (this.workingFinishedHandler != null)
                    this.workingFinishedHandler(this);
            }
        }

        /// <summary>
        /// Saved image bytes (none for a file saved on the server) and saved annotations.
        /// </summary>
        protected void Processor_ProcessSavedData(MessageData obj)
        {
            if (obj.OutputValues == null)
                return;

            if (this.workingProgressHandler != null && obj.OutputValues.SavedTotalPages > 0)
                this.workingProgressHandler(this, obj.OutputValues.SavedTotalPages, obj.OutputValues.SavedPage);

            if (obj.OutputValues.SaveFinished)
            {
                if (!string.IsNullOrEmpty(obj.OutputValues.SavedImageAnnotations) && this.annotationsSavedHandler != null)
                    this.annotationsSavedHandler(this, obj.OutputValues.SavedImageAnnotations);

                if (this.imageSavedHandler != null)
                    this.imageSavedHandler(this, obj.OutputValues.ImageOutput);

                if (this.workingFinishedHandler != null)
                    this.workingFinishedHandler(this);
            }
        }

        /// <summary>
        /// A page other than the displayed one has changed.
        /// </summary>
        private void HandlePageChange(object sender, int PagePosition)
        {
            if (this.imageChangedHandler != null)
                this.imageChangedHandler(this);
        }

        /// <summary>
        /// The image's page-changed notice hooks the page again.
        /// </summary>
        private void HookImageEvents(object sender, int PagePosition)
        {
            this.HookImageEvents(sender as ICImage);
        }

        /// <summary>
        /// The height a word's line is searched in.
        /// </summary>
        private int GetModifiedHeight(int height, int line)
        {
            return height;
        }

        #endregion
    }
}
