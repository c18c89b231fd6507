using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CyraNia.Environment;
using CyraNia.Imaging;
using CyraNia.Shared.Common;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// The members ImgEdit's partial files share and the first commit lacks (written from their
    /// callers): the fields the obfuscated and the older partials name and ImgEdit.cs does not
    /// declare, the engine event handlers the subscription lists name, and the helpers they call.
    /// </summary>
    public partial class ImgEdit
    {
        #region Fields
        // Selection state.
        private bool hasSelection = false;
        private bool mouseIsDown = false;
        private bool allowReselection = false;
        private bool enableContinuousSelection = false;
        private bool selectionReset = false;
        private Point mouseLocation = new Point(0, 0);
        // Selections smaller than this (image pixels) are dropped.
        private double minimumSelectionSize = 5;
        // Hand pan: the mouse point and scroll offsets at its start, and the offset it moves to.
        private bool isPanning = false;
        private Point panStartPoint = new Point(0, 0);
        private Point panStartOffset = new Point(0, 0);
        private Point panOffset = new Point(0, 0);
        private double magnifyingGlassRadius = 40;
        // Text selection: its area and the lines and words it started on and has reached.
        private SelectionEventArgs textSelectionArgs;
        private int selectedLineIndex = -1;
        private int previousLineIndex = -1;
        private int firstLineIndex = -1;
        private int firstWordIndex = -1;
        // Display.
        private bool isInImageProcessingMode = false;
        private int CurrentWidth;
        private int CurrentHeight;
        private TextBlock UnlicenseTextBlock = null;
        private bool enableAsynchronousWork = true;
        private Size pagePreviewSize = new Size(0, 0);
        private double _iAdjustedViewportWidth;
        private double _iAdjustedViewportHeight;
        // Reset by ClearImagePreferences; -1 is unset.
        private int ImageCurrentPoint = -1;
        private int ImageOriginPoint = -1;
        private int SelectionOriginPoint = -1;
        private int SelectionCurrentPoint = -1;
        // The camera frame timers of an older version: nothing here starts one.
        private IList deviceTimer = null;
        // Undo/redo.
        private bool enableChangesStorage = true;
        private int maxChangesStorage = 5;
        // Output settings.
        private bool compressSavedStream = false;
        private bool savePdfAsSearchable = false;
        private bool savePdfAsPdfA = false;
        private bool saveBurnAnnotations = false;
        // Settings of an older version that ClearImgEditProperties resets; nothing else reads them.
        private bool showEncoderOptions = false;
        private bool isUnicodeEncodingEnabled = false;
        private bool disableInterrupt = false;
        private bool enableGsEngine = false;
        private object bbFTPClient = null;
        // OCR and text reading.
        private string ocrLanguagesPath = string.Empty;
        private string ocrWhiteList = string.Empty;
        private string ocrBlackList = string.Empty;
        private bool ocrNumericOnly = false;
        private bool ocrAutoOrientation = false;
        private bool disableTextReader = false;
        private bool ocrInProgress = false;
        private string ImageOCR_FilePath = string.Empty;
        // Printing.
        private string printerName = string.Empty;
        private bool showPrinterSettings = true;
        private bool showPrintingDialog = true;
        // Trace.
        private string lastError = null;
        #endregion

        /// <summary>
        /// Occurs when the engine creates an image manager.
        /// </summary>
        public delegate void ImageManagerCreatedEventHandler(object sender, ICImageManager imageManager);

        [Category("ImgEdit")]
        [Description("Occurs when the engine creates an image manager.")]
        public event ImageManagerCreatedEventHandler ImageManagerCreated;

        /// <summary>
        /// Which of the two request events a page request answers.
        /// </summary>
        private enum ResultFlags
        {
            DataResult,
            PreviewResult
        }

        /// <summary>
        /// Keeps the message as LastError and writes it to the trace ErrorTraceOutputType names.
        /// </summary>
        private void LogError(string message)
        {
            this.SetLastError(message);
            try
            {
                switch (this.traceOutputType)
                {
                    case CyraNia.WPF.ImgEdit.ICTraceOutputType.File:
                        if (!string.IsNullOrEmpty(this.errorFilePath))
                            System.IO.File.AppendAllText(this.errorFilePath, DateTime.Now.ToString("s") + " ImgEdit: " + message + System.Environment.NewLine);
                        break;
                    case CyraNia.WPF.ImgEdit.ICTraceOutputType.DebugWindow:
                    case CyraNia.WPF.ImgEdit.ICTraceOutputType.EventViewerLog:
                        System.Diagnostics.Trace.WriteLine("ImgEdit: " + message);
                        break;
                }
            }
            catch (System.IO.IOException)
            {
            }
        }

        /// <summary>
        /// Puts the control in (or out of) image processing mode, in which DisplayImage draws the page.
        /// </summary>
        private void SetIsProcessing(bool processing)
        {
            this.isInImageProcessingMode = processing;
        }

        /// <summary>
        /// Reads the licence state again: true only with a valid licence listing ImgEdit; without one
        /// the unlicensed notice is shown and the mouse and key handlers do nothing.
        /// </summary>
        private bool ReloadLicense()
        {
            this.licenseValid = LicenseInstance.LicensePresent && LicenseInstance.Products.Contains(ProductConstants.ImageEdit);
            if (!this.licenseValid)
            {
                this.RefreshLicenseState();
            }
            return this.licenseValid;
        }

        /// <summary>
        /// Shows the unlicensed notice in the control's grid, or defers it until the template is applied.
        /// </summary>
        private void RefreshLicenseState()
        {
            if (this.rootGrid == null)
            {
                this.templateRefreshPending = true;
                return;
            }
            this.templateRefreshPending = false;
            if (this.UnlicenseTextBlock == null)
            {
                this.UnlicenseTextBlock = new TextBlock();
                this.UnlicenseTextBlock.Text = LocalizedResources.LicenseErrorHeader;
                this.UnlicenseTextBlock.IsHitTestVisible = false;
                this.UnlicenseTextBlock.Opacity = 0.5;
                this.rootGrid.Children.Add(this.UnlicenseTextBlock);
            }
        }

        /// <summary>
        /// Undoes a zoom: the page goes back to the control's fit.
        /// </summary>
        private void UnZoomImage(MouseButtonEventArgs e)
        {
            this.FitTo(this.imageFit, true);
        }

        /// <summary>
        /// Takes in a loaded or changed image: page count, page properties and the displayed page.
        /// </summary>
        private void LoadAllAccordingNewImage()
        {
            if (this.imageManager == null || !this.isBitmapLoaded())
                return;
            this.pageCount = this.imageManager.ICImage.ImagePagesCount;
            if (this.pageIndex >= this.pageCount)
                this.pageIndex = 0;
            this.PrepareICImageObject();
            this.displayImage(this.pageIndex, true);
            if (this.imageLoadedHandler != null)
                this.imageLoadedHandler(this);
        }

        /// <summary>
        /// The engine's long work as the Working events.
        /// </summary>
        private void OnProcessingStatus(ICProcessingStatusEventArgs e)
        {
            switch (e.StatusType)
            {
                case ICProcessingStatusEventArgs.ProcessingStatusType.Start:
                    if (this.WorkingStarted != null)
                        this.WorkingStarted(this);
                    break;
                case ICProcessingStatusEventArgs.ProcessingStatusType.OnProgress:
                    if (this.WorkingProgress != null)
                        this.WorkingProgress(this, e.ProcessingMaxValue, e.ProcessingValue);
                    break;
                case ICProcessingStatusEventArgs.ProcessingStatusType.End:
                    if (this.WorkingFinished != null)
                        this.WorkingFinished(this);
                    break;
            }
        }

        /// <summary>
        /// Pages were added, removed or moved: the count follows the image.
        /// </summary>
        private void OnPageCollectionChanged(ImageCollectionChangedEventArgs e)
        {
            if (this.imageManager != null && this.imageManager.ICImage != null)
                this.pageCount = this.imageManager.ICImage.ImagePagesCount;
            if (this.imageChangedHandler != null)
                this.imageChangedHandler(this);
        }

        private void OnInvokeImageSaved()
        {
            if (this.imageSavedHandler != null)
                this.imageSavedHandler(this, this.savedOutputArgs);
        }

        private void ChangePageLabel(string label)
        {
            if (this.isPageNumberValid(this.pageIndex))
                this.imageManager.ICImage.ImagePages[this.pageIndex].PageLabel = label;
        }

        /// <summary>
        /// A page was edited: the displayed one is drawn again.
        /// </summary>
        private void PageChangedEvent(int page)
        {
            if (page == this.pageIndex)
                this.DisplayImage(true);
            if (this.pageChangedHandler != null)
                this.pageChangedHandler(this, page);
        }

        /// <summary>
        /// Hands a page the engine delivered on request to the request event it answers.
        /// </summary>
        private void PageRequest(CyraNia.Imaging.ImageRequestedEventArgs request, ResultFlags result)
        {
            ImageRequestedEventArgs args = new ImageRequestedEventArgs();
            args.ImageByteArray = request.ImageByteArray;
            args.IsBlankPage = request.IsBlankPage;
            args.IsRequestFinished = request.IsRequestFinished;
            if (result == ResultFlags.PreviewResult)
            {
                if (this.pagePreviewRequestedHandler != null)
                    this.pagePreviewRequestedHandler(this, args);
            }
            else if (this.pageRequestedHandler != null)
            {
                this.pageRequestedHandler(this, args);
            }
        }

        private void OnPageInserted(int pagesCount, int page)
        {
            this.pageCount = pagesCount;
            if (this.imageChangedHandler != null)
                this.imageChangedHandler(this);
        }

        private void OnPageAppended(int pagesCount, int page)
        {
            this.pageCount = pagesCount;
            if (this.imageChangedHandler != null)
                this.imageChangedHandler(this);
        }

        private void commonFTP_clearSettings()
        {
            this.bbFTPClient = null;
        }

        private void ClearImage()
        {
            if (this.imageControl != null)
                this.imageControl.Source = null;
        }

        #region Engine event handlers the subscription lists name
        private void imageManager_PageSaved(object sender, ICImageOutputResult imageOutputResult)
        {
            this.UIThreadBeginInvoke(() =>
            {
                if (this.pageSavedHandler != null)
                    this.pageSavedHandler(this, imageOutputResult.PagePosition);
            });
        }

        private void imageManager_InsertedPageFinished(object sender, int pagesCount, int currentPage)
        {
            this.UIThreadBeginInvoke(() => this.LoadAllAccordingNewImage());
        }

        private void imageManager_AppendedPageFinished(object sender, int pagesCount)
        {
            this.UIThreadBeginInvoke(() => this.LoadAllAccordingNewImage());
        }

        private void imageManager_OCRProgress(object sender, int value)
        {
            this.UIThreadBeginInvoke(() =>
            {
                if (this.WorkingProgress != null)
                    this.WorkingProgress(this, 100, value);
            });
        }

        private void imageManager_TextReaderCompleted(object sender, int totalPages, int currentPageIndex, ICImageWordList pageWords, bool pdfTextInterpreted)
        {
            this.UIThreadBeginInvoke(() =>
            {
                if (pageWords != null)
                {
                    this.textReaderResult = pageWords.ImageText;
                    this.imageManager.ICImage.LoadPageWords(this.imageManager.ICImage.ImagePages[currentPageIndex], pageWords);
                }
                if (this.ocrCompletedHandler != null)
                    this.ocrCompletedHandler(this, currentPageIndex, this.ToICImageWordList(pageWords));
            });
        }

        private void imageManager_TextZoneReaderCompleted(object sender, int totalZones, int currentZoneIndex, int zoneID, ICImageWordList pageWords, bool pdfTextInterpreted)
        {
            this.UIThreadBeginInvoke(() =>
            {
                if (this.ocrZoneCompletedHandler != null)
                    this.ocrZoneCompletedHandler(this, pageWords != null ? pageWords.PageIndex : this.pageIndex, zoneID, this.ToICImageWordList(pageWords));
            });
        }

        private void imageManager_TextSearchCompleted(object sender, int maximumPage, int pagePosition, ICImageWordList wordList, bool isFinished)
        {
            this.UIThreadBeginInvoke(() =>
            {
                if (this.textSearchCompletedHandler != null)
                    this.textSearchCompletedHandler(this, pagePosition, this.ToICImageWordList(wordList), isFinished);
            });
        }
        #endregion
    }

    /// <summary>
    /// The captions ImgEdit's errors name (its resource file is not in the first commit).
    /// </summary>
    internal static class LocalizedResources
    {
        internal const string ClearSelectionErrorHeader = "Clear selection";
        internal const string ClearSelectionErrorMessage = "The selection could not be cleared.";
        internal const string CloseImageErrorHeader = "Close image";
        internal const string CloseImageErrorMessage = "The image could not be closed.";
        internal const string DatabaseTypeNotValid = "The database type is not valid.";
        internal const string ErrorDisplayingImage = "The image could not be displayed.";
        internal const string ImageCreationError = "The image could not be created.";
        internal const string LicenseErrorHeader = "Unlicensed";
        internal const string NewImageErrorHeader = "New image";
        internal const string NullReference_Label = "Null reference";
        internal const string RefreshViewErrorMessage = "The view could not be refreshed.";
    }

    /// <summary>
    /// The captions of the edit operations' errors (ImgEdit_Methods_.cs).
    /// </summary>
    internal static class StrRes
    {
        internal const string ImageOperationErrorCaption = "Image operation";
        internal const string PageOperationErrorCaption = "Page operation";
        internal const string ImageFitProcessErrorCaption = "Fit";
        internal const string RotateLeftErrorCaption = "RotateLeft";
        internal const string RotateLeftErrorAsyncCaption = "RotateLeftAsync";
        internal const string RotateRightErrorCaption = "RotateRight";
        internal const string RotateRightErrorAsyncCaption = "RotateRightAsync";
        internal const string RotateErrorCaption = "Rotate";
        internal const string RotateErrorAsyncCaption = "RotateAsync";
        internal const string FlipErrorCaption = "Flip";
        internal const string FlipErrorAsyncCaption = "FlipAsync";
        internal const string MirrorErrorCaption = "Mirror";
        internal const string MirrorErrorAsyncCaption = "MirrorAsync";
        internal const string AutoRotateErrorCaption = "AutoRotate";
        internal const string AutoRotateErrorAsyncCaption = "AutoRotateAsync";
        internal const string ResizeErrorCaption = "ResizeImage";
        internal const string ResizeErrorAsyncCaption = "ResizeImageAsync";
        internal const string ResizeImagePageErrorAsyncCaption = "ResizeImagePage";
        internal const string CropImageErrorCaption = "CropImage";
        internal const string CropImageErrorAsyncCaption = "CropImageAsync";
        internal const string CropImagePageErrorCaption = "CropImagePage";
        internal const string CropImagePageErrorAsyncCaption = "CropImagePageAsync";
    }
}
