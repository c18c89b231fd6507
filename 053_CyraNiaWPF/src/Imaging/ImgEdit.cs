namespace CyraNia.WPF.Imaging
{
    using CyraNia.Environment;
    using CyraNia.Imaging;
    using CyraNia.WPF.ImgEdit;
    // The control's own option enums (CyraNia.WPF.ImgEdit), not the engine's of the same names.
    using ICImagePrintOrientation = CyraNia.WPF.ImgEdit.ICImagePrintOrientation;
    using ICImagePrintOptions = CyraNia.WPF.ImgEdit.ICImagePrintOptions;
    using ICImageOutputType = CyraNia.WPF.ImgEdit.ICImageOutputType;
    using ICImageOCRLanguages = CyraNia.WPF.ImgEdit.ICImageOCRLanguages;
    using ICImageDPISize = CyraNia.WPF.ImgEdit.ICImageDPISize;
    using ICImageSavePageOptions = CyraNia.WPF.ImgEdit.ICImageSavePageOptions;
    using ICImageOCRType = CyraNia.WPF.ImgEdit.ICImageOCRType;
    using ICImageOCRPageType = CyraNia.WPF.ImgEdit.ICImageOCRPageType;
    using CyraNia.WPF.ImgEdit.Keyboard;
    using CyraNia.WPF.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// ImgEdit USER INTERFACE
    /// 
    /// This is the main control for displaying and editing images.
    /// </summary>
    [LicenseProvider(typeof(ImgEdit.ImgEditLicenseProvider))]
    public partial class ImgEdit : Control, IDisposable
    {
        // Windows message sent when the window is being destroyed.
        private const int WM_DESTROY = 0x0002;

        private Grid rootGrid;
        private Canvas imageContainer;
        // The ScrollViewer is used to control Zooming/Magnifying
        private ScrollViewer scrollViewer;
        private Border imageBorder = null;
        // The Image display control
        private Image imageControl = null;
        // Hook on the host window to be notified when it is destroyed
        private HwndSource hwndSource;
        // Hook on the host window to be notified when it is destroyed
        private HwndSourceHook hwndSourceHook;
        // the engine behind the image control
        private CyraNia.Imaging.ICImageManager imageManager;
        // Image Output Engine
        private CyraNia.Imaging.ICImageManager outputImageManager;
        // User Interface Animations
        private ImageAnimator animator;
        // user interface animations
        private double animationFirstValue;
        // user interface animations
        private double animationSecondValue;
        // user interface
        private int uiHorizontalValue;
        // user interface
        private int uiVerticalValue;
        // user interface mouse down point
        private Point mouseDownPoint;
        /// <summary>
        /// This is used to get the image area
        /// </summary>
        private ImageArea imageArea;
        /// <summary>
        /// Selection type Shape (Rectangle or Round)
        /// </summary>
        private Shape selectionShape = null;
        // Mouse down point
        private Point selectionStartPoint;
        // Mouse up point
        private Point selectionEndPoint;
        // ICSelectionType for making selections on the image
        private ICSelectionType selectionType;
        // The arguments from selecting on the image.
        private SelectionEventArgs selectionArgs;
        // Flag used when the close came from the host window.
        private bool closedFromWindow = false;
        // Flag used for saving/loading licensing or registration instance.
        private bool registrationInstanceFlag = false;
        // Flag used for UnZoom
        private bool unZoomPending = false;
        /// <summary>
        /// Keyboarded shortcut keys.
        /// 
        /// The key definitions are defined in the parent application
        /// </summary>
        private ICShortcuts shortcuts = null;
        // FTP settings
        private ICFTPSettings ftpSettings;
        // Data access
        private IDataAccess dataAccess;
        // Used to check the last selection movements on the image.
        private bool lastSelectionMoved = true;
        // used for re-align image after resizing control container
        private int realignMargin = 5;
        // To hold the points for drawing shapes on images
        private Point shapeFirstPoint;
        // To hold the points for drawing shapes on images
        private Point shapeSecondPoint;
        // To hold the points for drawing shapes on images
        private Point shapeThirdPoint;
        // Allow image to raise events
        private bool allowImageEvents;
        // used for determining if to allow image to be realigned within the container
        private bool allowRealign = false;
        // Zoom factor for displaying images.
        private double zoomFactor = 10;
        // The total number of pages.
        private int pageCount = 0;
        // Page index
        private int pageIndex = 0;
        // Image area property (Fit object style)
        private ICImageFit imageFit = ICImageFit.None;
        // Specifies the resolution of the displayed image
        private double displayResolution = 1.0;
        // Format to use for saving images (PNG,JPG,TIF,CX,BMP)
        private ICImageOutputFormat outputFormat = ICImageOutputFormat.DEFAULT;
        // Compression can be changed before performing a Save
        private ICPritaRiaression compression = ICPritaRiaression.NONE;
        // Saving all pages or selected
        private ICImageSavePageOptions savePageOptions = ICImageSavePageOptions.All;
        // collection of pages for saving Type is ICImageSavePageOptions.Selected
        private List<int> selectedSavePages = new List<int>();
        // Quality for saving JPG,PNG images
        private long outputQuality = 100L;
        // JPG flags
        private ICJPEGImageFlags jpegFlags = ICJPEGImageFlags.JPEGQUALITY;
        // Flags from saving PNG image.
        private ICPNGImageFlags pngFlags = ICPNGImageFlags.DEFAULT;
        // Flag to allow multi-image output for TIF, GIF, CX 
        private bool multiPageOutput = false;
        // Set the type of output image to save Source or Destination
        private ICImageOutputType outputType = ICImageOutputType.File;
        // Property for determining OSD Text is added to image or not.
        private bool includeOsdText = false;
        private bool firstOutputFlag;
        private bool secondOutputFlag;
        // Holds data returned from ImageSaveOutput method.
        private ImageSavedOutputEventArgs savedOutputArgs;
        // DPI size used for output
        private ICImageDPISize dpiSize = ICImageDPISize.DPI_100;
        // ImageOutline arguments from Scan
        private List<ICImageOutline> imageOutlines = new List<ICImageOutline>();
        // Security profile for PDF only
        private ICPDFSecurity pdfSecurity = new ICPDFSecurity();
        // Senders full file path with name
        private string senderFilePath = string.Empty;
        // The list of languages to use for OCR option, ICImageOCRLanguages.All to include all languages selected from the Options class.
        private List<ICImageOCRLanguages> ocrLanguages = new List<ICImageOCRLanguages> { ICImageOCRLanguages.English };
        // OCR action type
        private ICImageOCRType ocrType = ICImageOCRType.OEM_DEFAULT;
        // Selection type for OCR - All pages, Selected page, Selected zone
        private ICImageOCRPageType ocrPageType = ICImageOCRPageType.SelectedPage;
        // Text returned from the OCR operation.
        private string ocrText = string.Empty;
        // Text result returned from TextReaderCompleted event
        private string textReaderResult = string.Empty;
        // Determines if the currently displayed image is cropped
        private bool isCropped = false;
        // Flag to print OSD (Text added to the image)
        private bool printOsd;
        // Specifies that handler created
        private bool handlerCreated = false;
        // Allow image annotations when printing
        private bool printAnnotations = false;
        // Controls how images are printed to a printing device.
        private ICImagePrintOptions printOptions = ICImagePrintOptions.ActualSize;
        // Page orientation for printing one page per page.
        private ICImagePrintOrientation printOrientation = ICImagePrintOrientation.Normal;
        // flag for maximize
        private bool isMaximized = false;
        /// <summary>
        /// A property that can be set by the developer to attach a custom generator ID on the control usage.
        /// </summary>
        private string generatorId = string.Empty;
        /// <summary>
        /// flag to determine licensing status
        /// </summary>
        private bool licenseValid = true;
        /// <summary>
        /// Contains the image properties.
        /// </summary>
        private ImageProperties imageProperties = null;
        /// <summary>
        /// Contains the last load page properties.
        /// </summary>
        private PageProperties pageProperties = null;
        /// <summary>
        /// Contains the last load page metadata.
        /// </summary>
        private PageMetadata pageMetadata = null;
        /// <summary>
        /// Contains the last load page paper size.
        /// </summary>
        private PagePaperSize pagePaperSize = null;
        // output screen
        private Image outputImage;
        // output screen boundaries
        private System.Windows.Media.EllipseGeometry outputBounds;
        // image size from source.
        private double sourceImageScale = 2;
        // space for listbox to show boxes
        private double listBoxSpacing = 40;
        // Store the path for the bookmark file if it exists.
        private string bookmarkFilePath = string.Empty;
        // Zoom out image to already displayed is in progress.
        private int zoomOutProgress = 0;
        // Zoom in image selection is in progress.
        private int zoomInProgress = 0;
        // There are pages to render.
        private bool pagesToRender = false;
        // Stop processing and delegate EndInvoke in progress.
        private bool stopProcessing = false;
        /// <summary>
        /// Selection arguments used when re-aligning.
        /// </summary>
        private SelectionEventArgs realignSelectionArgs;
        // Pages remaining after a delete operation.
        private int remainingPages = -1;
        // Used only by the OnScrollChanged - to determine if the image is zoomed and if the Scroll bars should be made visible or not.
        private int scrollZoomState = -1;
        // Flag to force the OnPaintOutputBegin event to use a static (rotation, brightness, constrast) image and blur it as an overlay while processing.
        private int overlayState = -1;
        // Flag to display the controls used to remove individual regions from an image zone.
        private int regionControlsState = -1;
        /// <summary>
        /// Word list
        /// </summary>
        private CyraNia.WPF.ImgEdit.ICImageWordList wordList = null;
        /// <summary>
        /// mutex object
        /// </summary>
        static readonly object syncRoot = new object();
        /// <summary>
        /// The stream used for drawing the image.
        /// </summary>
        private System.IO.Stream drawingStream = null;
        /// <summary>
        /// the source of the image.
        /// </summary>
        private System.Windows.Media.ImageSource imageSource;
        /// <summary>
        /// The size of the image will be using.
        /// </summary>
        private System.Drawing.Size imageSize;
        /// <summary>
        /// Event arguments from images being added or removed.
        /// </summary>
        private ImageCollectionChangedEventArgs collectionChangedArgs = null;
        /// <summary>
        /// Is the logic being called from the designer?
        /// </summary>
        internal static bool isDesignTime = false;
        /// <summary>
        /// License instance.
        /// </summary>
        private System.ComponentModel.License license = null;
        /// <summary>
        /// Registration identifier created for this instance.
        /// </summary>
        private string registrationId;
        /// <summary>
        /// Is the logic being called from the designer?
        /// </summary>
        private bool designerCall = false;
        private bool templateRefreshPending = false;
        // for text reading tasks etc
        private StackPanel taskPanel = null;
        /// <summary>
        /// Trace Log will be printed to file or console.
        /// </summary>
        private ICTraceOutputType traceOutputType = ICTraceOutputType.None;
        /// <summary>
        /// File path for error information
        /// </summary>
        private string errorFilePath = null;
        private bool layoutFlag;
        /// <summary>
        /// Identifies the ImageFilePath dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageFilePathProperty = DependencyProperty.Register
            (
                "ImageFilePath",
                typeof(string),
                typeof(ImgEdit),
                new UIPropertyMetadata(string.Empty)
            );

        private Size lastSize;

        /// <summary>
        /// Identifies the ImageBorderColor dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageBorderColorProperty = DependencyProperty.Register
            (
                "ImageBorderColor",
                typeof(Color),
                typeof(ImgEdit),
                new UIPropertyMetadata(Colors.Black)
            );

        /// <summary>
        /// Identifies the ImageSelectionStroke dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageSelectionStrokeProperty = DependencyProperty.Register
            (
                "ImageSelectionStroke",
                typeof(Color),
                typeof(ImgEdit),
                new UIPropertyMetadata(Colors.Black)
            );

        /// <summary>
        /// Identifies the ImageSelectionColor dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageSelectionColorProperty = DependencyProperty.Register
            (
                "ImageSelectionColor",
                typeof(Color),
                typeof(ImgEdit),
                new UIPropertyMetadata(Colors.White)
            );

        /// <summary>
        /// Identifies the SearchHighlightColor dependency property.
        /// </summary>
        public static readonly DependencyProperty SearchHighlightColorProperty = DependencyProperty.Register
            (
                "SearchHighlightColor",
                typeof(Color),
                typeof(ImgEdit),
                new UIPropertyMetadata(Colors.Yellow)
            );
        // The last searched item.
        private string lastSearchText = string.Empty;

        /// <summary>
        /// Identifies the Registration dependency property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty RegistrationProperty = System.Windows.DependencyProperty.Register(
                nameof(Registration),
                typeof(string),
                typeof(ImgEdit),
                new System.Windows.PropertyMetadata("CPU")
            );

        #region Events
        // List of events available for ImgEdit control.
        private ImageLoadedEventHandler imageLoadedHandler;
        private ImageChangedEventHandler imageChangedHandler;
        private ImageSavedEventHandler imageSavedHandler;
        private ImageClosedEventHandler imageClosedHandler;
        private PageLoadedEventHandler pageLoadedHandler;
        private PageSavedEventHandler pageSavedHandler;
        private PageChangedEventHandler pageChangedHandler;
        private PageRequestedEventHandler pageRequestedHandler;
        private PagePreviewRequestedEventHandler pagePreviewRequestedHandler;
        private PageDisplayedEventHandler pageDisplayedHandler;
        private PageRepaintedEventHandler pageRepaintedHandler;
        private PageNavigatedEventHandler pageNavigatedHandler;
        private SelectionStartedEventHandler selectionStartedHandler;
        private SelectionEventHandler selectionHandler;
        private SelectionFinishedEventHandler selectionFinishedHandler;
        private SelectionMouseDownEventHandler selectionMouseDownHandler;
        private SelectionMouseMoveEventHandler selectionMouseMoveHandler;
        private SelectionMouseUpEventHandler selectionMouseUpHandler;
        private OCRCompletedEventHandler ocrCompletedHandler;
        private OCRZoneCompletedEventHandler ocrZoneCompletedHandler;
        private TextSearchCompletedEventHandler textSearchCompletedHandler;
        private ScreenCaptureCompletedEventHandler screenCaptureCompletedHandler;
        private MouseButtonEventHandler imageMouseDownHandler;
        private MouseButtonEventHandler previewMouseDownHandler;
        private ErrorOccurredEventHandler errorOccurredHandler;
        private WorkingProgressEventHandler workingProgressHandler;
        private WorkingStartedEventHandler workingStartedHandler;
        private WorkingFinishedEventHandler workingFinishedHandler;
        private TextSelectionCompletedEventHandler textSelectionCompletedHandler;
        #endregion

        /// <summary>
        /// Static constructor.
        /// </summary>
        static ImgEdit()
        {
            // Pointing the default style key at this type makes WPF look up the theme style for
            // ImgEdit. That style must supply the PART_ elements OnApplyTemplate requires.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ImgEdit)
                , new FrameworkPropertyMetadata(typeof(ImgEdit)));            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ImgEdit()
        {
            // Points and areas start at zero instead of null, so mouse and selection code can read
            // them before the first click.
            this.mouseDownPoint = new Point(0, 0);
            this.imageArea = new ImageArea(new Point(0, 0), new Size(0, 0));
            this.selectionEndPoint = new Point(0, 0);
            this.selectionArgs = new SelectionEventArgs(new Point(0, 0), new Size(0, 0));
            this.ftpSettings = new ICFTPSettings();
            this.shapeFirstPoint = new Point(0, 0);
            this.shapeSecondPoint = new Point(0, 0);
            this.shapeThirdPoint = new Point(0, 0);
            // The realign selection arguments are kept apart from selectionArgs so that realigning
            // does not overwrite the user's current selection.
            this.realignSelectionArgs = new SelectionEventArgs(new Point(0, 0), new Size(0, 0));
            this.Loaded += new System.Windows.RoutedEventHandler(this.ImgEdit_Loaded);
            // A new identifier is made for every instance, so two controls never share a
            // registration id.
            registrationId = System.Guid.NewGuid().ToString();
            // LicenseManager.Validate throws a LicenseException when no licence can be granted, so
            // construction stops here. Past this line the license is not null, so reading
            // LicenseKey below is valid. The check runs before the design-time test, so the
            // designer validates as well.
            license = System.ComponentModel.LicenseManager.Validate(typeof(ImgEdit), this);
            // At design time the constructor stops before the image manager is created.
            // imageManager stays null, no manager events are hooked, and the animator is never
            // created.
            if (isDesignTime)
            {
                return;
            }
            try
            {
                this.imageManager = new CyraNia.Imaging.ICImageManager(this, license.LicenseKey, ProductConstants.ImageEdit, isDesignTime);
            }
            catch (Exception ex)
            {
                // If the manager cannot be built, imageManager stays null and the constructor
                // returns before any subscription. Later code, including Dispose, has to handle a
                // null manager and a null animator.
                this.SetLastError(ex.Message);
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, ErrorConstants.ErrorInternal20, "Unable to create the image manager.", this.LastError);
                }
                return;
            }
            // These values are still the field defaults at this point (a null path and
            // ICTraceOutputType.None), because nothing has had a chance to set them yet.
            this.imageManager.ErrorFilePath = this.errorFilePath;
            this.imageManager.ErrorTraceOutputType = (CyraNia.Shared.Common.ICTraceOutputType)this.traceOutputType;
            // The manager gets its own ICFTPSettings built from the current property value. Later
            // changes to FTPSettings do not reach it through this line.
            this.imageManager.FTPSettings = new CyraNia.Shared.ImgEdit.ICFTPSettings(this.FTPSettings);
            this.imageManager.PageLoaded += new ICImageManager.PageLoadedDelegate(this.imageManager_PageLoaded);
            this.imageManager.PageSaved += new ICImageManager.PageSavedDelegate(this.imageManager_PageSaved);
            this.imageManager.LoadFinished += new ICImageManager.LoadFinishedDelegate(this.imageManager_LoadFast);
            this.imageManager.SaveFinished += new ICImageManager.SaveFinishedDelegate(this.imageManager_SaveFinished);
            this.imageManager.InsertedPage += new ICImageManager.InsertedPageDelegate(this.ImageManager_InsertedPage);
            this.imageManager.InsertedPageFinished += new ICImageManager.InsertedPageFinishedDelegate(this.imageManager_InsertedPageFinished);
            this.imageManager.AppendedPage += new ICImageManager.AppendedPageDelegate(this.ImageManager_AppendedPage);
            this.imageManager.AppendedPageFinished += new ICImageManager.AppendedPageFinishedDelegate(this.imageManager_AppendedPageFinished);
            this.imageManager.DeletedPageFinished += new ICImageManager.DeletedPageFinishedDelegate(this.imageManager_DeletedPageFinished);
            this.imageManager.OCRCompleted += new ICImageManager.OCRCompletedEventHandler(this.imageManager_OCRCompleted);
            this.imageManager.OCRZoneCompleted += new ICImageManager.OCRZoneCompletedEventHandler(this.imageManager_OCRZoneCompleted);
            this.imageManager.OCRProgress += new ICImageManager.OCRProgressEventHandler(this.imageManager_OCRProgress);
            this.imageManager.TextReaderCompleted += new ICImageManager.TextReaderCompletedEventHandler(this.imageManager_TextReaderCompleted);
            this.imageManager.TextZoneReaderCompleted += new ICImageManager.TextZoneReaderCompletedEventHandler(this.imageManager_TextZoneReaderCompleted);
            this.imageManager.TextSearchCompleted += new ICImageManager.TextSearchCompletedEventHandler(this.imageManager_TextSearchCompleted);
            this.imageManager.ErrorOccurred += new ICImageManager.ErrorOccurredEventHandler(this.imageManager_ErrorOccurred);
            this.imageManager.PageChanged += new ICImageManager.PageChangedDelegate(this.ImageManager_PageChanged);
            this.imageManager.PageRequested += new ICImageManager.PageRequestedEventHandler(this.ImageManager_PageRequested);
            // The animator exists only when the manager was created, because both early returns
            // above skip this line.
            this.animator = new ImageAnimator(this);
            this.imageManager.ImageManagerCreated += new ICImageManager.ImageManagerCreatedEventHandler(this.imageManager_ImageManagerCreated);
            this.imageManager.ImageManagerCreated += new ICImageManager.ImageManagerCreatedEventHandler(this.ImageManager_ImageManagerCreated);
            this.imageManager.PageCollectionChanged += new ICImageManager.PageCollectionChangedDelegate(this.imageManager_PageCollectionChanged);
            this.imageManager.PagePreviewRequested += new ICImageManager.PagePreviewRequestedEventHandler(this.ImageManager_PagePreviewRequested);
            this.imageManager.BatchCompleted += new ICImageManager.BatchCompletedEventHandler(this.imageManager_BatchCompleted);
            this.imageManager.BatchItemFinished += new ICImageManager.BatchItemFinishedEventHandler(this.imageManager_BatchItemFinished);
            this.imageManager.ProcessingStatus += new ICImageManager.ProcessingStatusEventHandler(this.imageManager_ProcessingStatus);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // This is the standard dispose pattern. All cleanup is in Dispose(bool), and
            // finalization is suppressed because the managed resources have already been released.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Close runs first, while the manager and its event hooks are still in place.
                this.CloseCurrentImage();
                // Each member is checked for null, so Dispose can run when construction stopped
                // early or after a previous Dispose.
                if (this.license != null)
                {
                    this.license.Dispose();
                    this.license = null;
                }
                if (this.hwndSource != null && this.hwndSourceHook != null)
                {
                    // Removing the hook stops a later WM_DESTROY from calling Close on a disposed
                    // control.
                    this.hwndSource.RemoveHook(this.hwndSourceHook);
                    this.hwndSourceHook = null;
                }
                if (this.imageControl != null)
                {
                    this.imageControl = null;
                }
                if (this.imageContainer != null)
                {
                    this.imageContainer = null;
                }
                if (this.imageBorder != null)
                {
                    this.imageBorder = null;
                }
                if (this.scrollViewer != null)
                {
                    this.scrollViewer = null;
                }
                if (this.rootGrid != null)
                {
                    // The grid's children are cleared before the reference is dropped, so template
                    // elements are detached from this control.
                    this.rootGrid.Children.Clear();
                    this.rootGrid = null;
                }
                if (this.imageOutlines != null)
                {
                    this.imageOutlines = null;
                }
                if (this.animator != null)
                {
                    // The animator is null when the constructor returned early, which the null
                    // check covers.
                    this.animator.Dispose();
                    this.animator = null;
                }
                if (this.selectionArgs != null)
                {
                    this.selectionArgs.Dispose();
                    this.selectionArgs = null;
                }
                if (this.realignSelectionArgs != null)
                {
                    this.realignSelectionArgs.Dispose();
                    this.realignSelectionArgs = null;
                }
                if (this.imageArea != null)
                {
                    this.imageArea = null;
                }
                if (this.imageProperties != null)
                {
                    this.imageProperties.Dispose();
                    this.imageProperties = null;
                }
                // Unsubscribing with a new delegate instance works because delegates compare equal
                // when their target and method are the same.
                this.Loaded -= new System.Windows.RoutedEventHandler(this.ImgEdit_Loaded);
                if (this.imageContainer != null)
                {
                    this.imageContainer.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(this.ImageContainer_MouseDown);
                }
                // imageManager is null at design time or when its creation failed, and then no
                // manager events were ever attached.
                if (this.imageManager != null)
                {
                    this.imageManager.PageLoaded -= new ICImageManager.PageLoadedDelegate(this.imageManager_PageLoaded);
                    this.imageManager.PageSaved -= new ICImageManager.PageSavedDelegate(this.imageManager_PageSaved);
                    this.imageManager.LoadFinished -= new ICImageManager.LoadFinishedDelegate(this.imageManager_LoadFast);
                    this.imageManager.SaveFinished -= new ICImageManager.SaveFinishedDelegate(this.imageManager_SaveFinished);
                    this.imageManager.InsertedPage -= new ICImageManager.InsertedPageDelegate(this.ImageManager_InsertedPage);
                    this.imageManager.InsertedPageFinished -= new ICImageManager.InsertedPageFinishedDelegate(this.imageManager_InsertedPageFinished);
                    this.imageManager.AppendedPage -= new ICImageManager.AppendedPageDelegate(this.ImageManager_AppendedPage);
                    this.imageManager.AppendedPageFinished -= new ICImageManager.AppendedPageFinishedDelegate(this.imageManager_AppendedPageFinished);
                    this.imageManager.DeletedPageFinished -= new ICImageManager.DeletedPageFinishedDelegate(this.imageManager_DeletedPageFinished);
                    this.imageManager.OCRCompleted -= new ICImageManager.OCRCompletedEventHandler(this.imageManager_OCRCompleted);
                    this.imageManager.OCRZoneCompleted -= new ICImageManager.OCRZoneCompletedEventHandler(this.imageManager_OCRZoneCompleted);
                    this.imageManager.OCRProgress -= new ICImageManager.OCRProgressEventHandler(this.imageManager_OCRProgress);
                    this.imageManager.TextReaderCompleted -= new ICImageManager.TextReaderCompletedEventHandler(this.imageManager_TextReaderCompleted);
                    this.imageManager.TextZoneReaderCompleted -= new ICImageManager.TextZoneReaderCompletedEventHandler(this.imageManager_TextZoneReaderCompleted);
                    this.imageManager.TextSearchCompleted -= new ICImageManager.TextSearchCompletedEventHandler(this.imageManager_TextSearchCompleted);
                    this.imageManager.ErrorOccurred -= new ICImageManager.ErrorOccurredEventHandler(this.imageManager_ErrorOccurred);
                    this.imageManager.PageChanged -= new ICImageManager.PageChangedDelegate(this.ImageManager_PageChanged);
                    this.imageManager.PageRequested -= new ICImageManager.PageRequestedEventHandler(this.ImageManager_PageRequested);
                    this.imageManager.ImageManagerCreated -= new ICImageManager.ImageManagerCreatedEventHandler(this.imageManager_ImageManagerCreated);
                    this.imageManager.ImageManagerCreated -= new ICImageManager.ImageManagerCreatedEventHandler(this.ImageManager_ImageManagerCreated);
                    this.imageManager.PageCollectionChanged -= new ICImageManager.PageCollectionChangedDelegate(this.imageManager_PageCollectionChanged);
                    this.imageManager.PagePreviewRequested -= new ICImageManager.PagePreviewRequestedEventHandler(this.ImageManager_PagePreviewRequested);
                    this.imageManager.BatchCompleted -= new ICImageManager.BatchCompletedEventHandler(this.imageManager_BatchCompleted);
                    this.imageManager.BatchItemFinished -= new ICImageManager.BatchItemFinishedEventHandler(this.imageManager_BatchItemFinished);
                    this.imageManager.ProcessingStatus -= new ICImageManager.ProcessingStatusEventHandler(this.imageManager_ProcessingStatus);
                    // The manager is closed before it is disposed, and the field is cleared so
                    // that later calls see no manager.
                    this.imageManager.Close();
                    this.imageManager.Dispose();
                    this.imageManager = null;
                }
            }
        }

        /// <summary>
        /// Control loaded: applies the registration and hooks the host window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgEdit_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Layout is forced left to right whatever the host's flow direction is.
            this.FlowDirection = FlowDirection.LeftToRight;
            // Without a licence that covers this product, the registration shows the CPU key code
            // and the licence state is refreshed. Otherwise it shows "LICENSED".
            if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains(ProductConstants.ImageEdit))
            {
                this.Registration = LicenseInstance.CPUKeyCode;
                this.RefreshLicenseState();
            }
            else
            {
                this.Registration = "LICENSED";
            }
            // No window hook is added in the designer.
            if (!Helper.IsInDesignMode)
            {
                // PresentationSource is null when the control is not yet in a window. In that case
                // no hook is added and the control never sees WM_DESTROY.
                HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
                if (source != null)
                {
                    this.hwndSource = HwndSource.FromHwnd(source.Handle);
                    // The delegate is kept in a field so that Dispose can remove the same hook.
                    this.hwndSourceHook = new HwndSourceHook(this.WndProcHook);
                    this.hwndSource.AddHook(this.hwndSourceHook);
                }
            }
        }

        /// <summary>
        /// Overrides Framework-level OnApplyTemplate behavior.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            bool refresh = false;
            // rootGrid is null only on the first template application or after Dispose, so the
            // licence is reloaded only then.
            if (this.rootGrid == null)
            {
                if (this.ReloadLicense())
                {
                    refresh = true;
                }
            }
            // The template must provide PART_Grid, PART_ScrollViewer, PART_Border,
            // PART_ImageContainer and PART_Image. If any of them is missing, an exception is
            // thrown and the control cannot work.
            this.rootGrid = this.GetTemplateChild("PART_Grid") as Grid;
            if (this.rootGrid == null)
            {
                throw new System.Exception("Grid cannot be null.");
            }
            this.scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            if (this.scrollViewer == null)
            {
                throw new System.Exception("ImageBorder cannot be null.");
            }
            this.imageBorder = this.GetTemplateChild("PART_Border") as Border;
            if (this.imageBorder == null)
            {
                throw new System.Exception("ImageContainer cannot be null.");
            }
            this.imageContainer = this.GetTemplateChild("PART_ImageContainer") as Canvas;
            if (this.imageContainer == null)
            {
                throw new System.Exception("PART_ImageContainer cannot be null.");
            }
            // Each time a template is applied, the handler is attached to the canvas that template
            // supplies.
            this.imageContainer.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.ImageContainer_MouseDown);
            if (this.imageBorder != null)
            {
                // The border stays hidden until an image is displayed.
                this.imageBorder.Visibility = Visibility.Hidden;
            }
            this.imageControl = this.GetTemplateChild("PART_Image") as Image;
            if (this.imageControl == null)
            {
                throw new System.Exception("PART_Image cannot be null.");
            }
            // The refresh waits until every required part has been found, because ImgEditRefresh
            // draws into them.
            if (refresh)
            {
                this.ImgEditRefresh(true);
            }
            // A licence refresh requested before the template existed is run here, once the grid
            // is available.
            if (this.rootGrid != null && this.templateRefreshPending)
            {
                this.RefreshLicenseState();
            }
        }

        /// <summary>
        /// ImgEdit Window proc interceptor that closes the control when the host window is destroyed.
        /// </summary>
        /// <param name="hwnd">Handle to the window procedure.</param>
        /// <param name="msg">Window message ID.</param>
        /// <param name="wParam">Windows procedure message wParam.</param>
        /// <param name="lParam">Windows procedure message lParam.</param>
        /// <param name="handled">Is the windows message procedure handled?</param>
        /// <returns>IntPtr.Zero</returns>
        private IntPtr WndProcHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)// Windows message
            {
                // The host window is being destroyed.
                case WM_DESTROY:
                    // The control closes itself when its host window is destroyed. handled is left
                    // false and zero is returned, so the message still reaches the window's other
                    // handlers.
                    this.CloseCurrentImage();
                    break;
                default:
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Mouse down event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // The base handler runs first, then the pending-unzoom handling, then the host's
            // preview handler.
            base.OnPreviewMouseDown(e);
            // If an unzoom is pending, handle the click on the image container.
            if (this.unZoomPending)
            {
                // While an unzoom is pending, any preview mouse down on the control is routed to
                // the container handler, so the click is caught even when it lands outside the
                // image.
                this.ImageContainer_MouseDown(this, e);
            }
            if (this.previewMouseDownHandler != null)
            {
                this.previewMouseDownHandler(this, e);
            }
        }

        /// <summary>
        /// Key down event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Escape cancels a pending unzoom. The flag is cleared before UnZoomImage is called,
            // and null is passed because there are no mouse arguments.
            if (e.Key == System.Windows.Input.Key.Escape && this.unZoomPending)
            {
                this.unZoomPending = false;
                this.UnZoomImage(null);
            }
        }

        /// <summary>
        /// Mouse wheel event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseWheel(System.Windows.Input.MouseWheelEventArgs e)
        {
            // The wheel zooms only in HandPan mode. In every other mode the event is left
            // unhandled, so the ScrollViewer scrolls as usual.
            if (EnableSelectionType == ICSelectionType.HandPan)
            {
                // A positive delta means the wheel turned away from the user. A delta of zero
                // counts as zooming out.
                if (e.Delta > 0)
                {
                    this.MoreZoom();
                }
                else
                {
                    this.LessZoom();
                }
                // Marking the event handled stops the ScrollViewer from also scrolling the zoomed
                // image.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Image container mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageContainer_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // All mouse handling depends on a valid licence. Without one, clicks do nothing and no
            // selection events are raised.
            if (this.ReloadLicense())
            {
                // With registrationInstanceFlag off, a right click always resets the zoom. With it
                // on, a right click does something only while an unzoom is pending; otherwise it
                // is ignored and no selection mouse-down is raised.
                if (e.ChangedButton == System.Windows.Input.MouseButton.Right)
                {
                    // Reset back to zero zoom factor
                    if (!this.registrationInstanceFlag)
                    {
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                        // The image is redisplayed before the unzoom, so UnZoomImage works on the
                        // current view.
                        this.DisplayImage(true);
                        this.UnZoomImage(e);
                        return;
                    }
                    else
                    {
                        // Manual call from UnZooming a zoomed image.
                        if (this.unZoomPending)
                        {
                            this.unZoomPending = false;
                            this.UnZoomImage(e);
                            return;
                        }
                    }
                }
                else
                {
                    // The host's image mouse-down handler runs before the active tool handles the
                    // click.
                    if (this.imageMouseDownHandler != null)
                    {
                        this.imageMouseDownHandler(this, e);
                    }
                    // Selection types that are not listed have no tool handler, but
                    // RaiseSelectionMouseDown is still raised for them.
                    switch (EnableSelectionType)
                    {
                        case ICSelectionType.Selection:
                        case ICSelectionType.ZoomSelection:
                        case ICSelectionType.ClearSelection:
                        case ICSelectionType.CropSelection:
                        case ICSelectionType.AnnotationSelection:
                        case ICSelectionType.OCRSelection:
                            DisplayImageCanvas_MouseLeftButtonDown(sender, e);
                            break;
                        case ICSelectionType.HandPan:
                            OnPanMouseLeftButtonDown(sender, e);
                            break;
                        case ICSelectionType.MagnifyingGlass:
                            OnMagnifierMouseLeftButtonDown(sender, e);
                            break;
                        case ICSelectionType.TextSelection:
                            OnTextSelectionMouseLeftButtonDown(sender, e);
                            break;
                    }
                    this.DisplayImageCanvas_MouseRightButtonDown(e);
                }
            }
        }

        /// <summary>
        /// Image container mouse move event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.ReloadLicense())
            {
                // The tool dispatch here follows the same grouping as in mouse down and mouse up,
                // so each tool gets a matching down, move and up.
                switch (EnableSelectionType)
                {
                    case ICSelectionType.Selection:
                    case ICSelectionType.ZoomSelection:
                    case ICSelectionType.ClearSelection:
                    case ICSelectionType.CropSelection:
                    case ICSelectionType.AnnotationSelection:
                    case ICSelectionType.OCRSelection:
                        this.DisplayImageCanvas_MouseMove(e);
                        break;
                    case ICSelectionType.HandPan:
                        this.OnPanMouseMove(e);
                        break;
                    case ICSelectionType.MagnifyingGlass:
                        this.OnMagnifierMouseMove(e);
                        break;
                    case ICSelectionType.TextSelection:
                        this.OnTextSelectionMouseMove(e);
                        break;
                }
                this.DisplayImageCanvas_MouseMoveTrackLocation(e);
            }
        }

        /// <summary>
        /// Image mouse up event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only the left button reaches this override, so the right-click unzoom never goes
            // through the tool mouse-up handlers.
            base.OnMouseLeftButtonUp(e);
            if (this.ReloadLicense())
            {
                // this flag is for unzoom from right click
                if (this.unZoomPending)
                {
                    return;
                }
                switch (EnableSelectionType)
                {
                    case ICSelectionType.Selection:
                    case ICSelectionType.ZoomSelection:
                    case ICSelectionType.ClearSelection:
                    case ICSelectionType.CropSelection:
                    case ICSelectionType.AnnotationSelection:
                    case ICSelectionType.OCRSelection:
                        this.DisplayImageCanvas_MouseUp(e);
                        break;
                    case ICSelectionType.HandPan:
                        this.OnPanMouseUp(e);
                        break;
                    case ICSelectionType.MagnifyingGlass:
                        this.OnMagnifierMouseUp(e);
                        break;
                    case ICSelectionType.TextSelection:
                        this.OnTextSelectionMouseUp(e);
                        break;
                }
                // The selection mouse-up event is raised after the active tool has handled the
                // release, so subscribers see the updated selection.
                this.DisplayImageCanvas_MouseRightButtonUp(e);
            }
        }

        /// <summary>
        /// Process a load finished notification
        /// </summary>
        /// <param name="sender"></param>
        private void ImageManager_LoadFinished(object sender)
        {
            // Image manager notifications can arrive off the interface thread. UIThreadBeginInvoke
            // queues the work without waiting, so the handler runs later and must not assume the
            // control's state is unchanged since the notification was raised.
            this.UIThreadBeginInvoke(() => this.LoadAllAccordingNewImage());
        }

        /// <summary>
        /// Process a processing status notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void ImageManager_ProcessingStatus(object sender, int x, int y)
        {
            this.UIThreadBeginInvoke(
                () =>
                {
                    // PagesChanging is checked when the queued work runs, not when the
                    // notification arrived, so a subscriber removed in between is not called.
                    if (WorkingProgress != null)
                    {
                        this.WorkingProgress(this, x, y);
                    }
                }
            );
        }

        /// <summary>
        /// Process a pending notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        private void ImageManager_ImageManagerCreated(object sender, CyraNia.Imaging.ICImageManager x)
        {
            this.UIThreadBeginInvoke(
                () =>
                {
                    // Page properties are refreshed before ImageManagerCreated is raised, so
                    // subscribers read the new values.
                    this.PrepareICImageObject();

                    // Firing events from here!
                    if (ImageManagerCreated != null)
                    {
                        ImageManagerCreated(this, x);
                    }
                }
            );
        }

        /// <summary>
        /// Process a page changed notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        private void ImageManager_PageChanged(object sender, int x)
        {
            this.UIThreadBeginInvoke(() => this.PageChangedEvent(x));
        }

        /// <summary>
        /// Process a page requested notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        private void ImageManager_PageRequested(object sender, CyraNia.Imaging.ImageRequestedEventArgs x)
        {
            // Data requests and preview requests share PageRequest. Only the result flag differs,
            // which tells it where the answer belongs.
            this.UIThreadBeginInvoke(() => this.PageRequest(x, ResultFlags.DataResult));
        }

        /// <summary>
        /// Process a page preview requested notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        private void ImageManager_PagePreviewRequested(object sender, CyraNia.Imaging.ImageRequestedEventArgs x)
        {
            // This is the same path as a data request, but marked as a preview result.
            this.UIThreadBeginInvoke(() => this.PageRequest(x, ResultFlags.PreviewResult));
        }

        /// <summary>
        /// Process an inserted page notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void ImageManager_InsertedPage(object sender, int x, int y)
        {
            this.UIThreadBeginInvoke(() => this.OnPageInserted(x, y));
        }

        /// <summary>
        /// Process a batch completed notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void ImageManager_BatchCompleted(object sender, int x, int y)
        {
            // The two counts from the manager are dropped. OnBatchCompleted takes no arguments.
            this.UIThreadBeginInvoke(() => this.DisplayImage());
        }

        /// <summary>
        /// Process an appended page notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void ImageManager_AppendedPage(object sender, int x, int y)
        {
            this.UIThreadBeginInvoke(() => this.OnPageAppended(x, y));
        }

        /// <summary>
        /// Process a save finished notification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        private void ImageManager_SaveFinished(object sender, int x)
        {
            // The page count is read here, on the thread that raised the notification and before
            // the work is queued, so that OnImageSaveFinished sees the count as it stood when the
            // save finished.
            this.pageCount = this.imageManager.ICImage.ImagePagesCount;
            this.UIThreadBeginInvoke(() => this.OnInvokeImageSaved());
        }
    }
}
