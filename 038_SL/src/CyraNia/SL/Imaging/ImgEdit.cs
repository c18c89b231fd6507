/*
 * Hosts a multi-page document image in a control, keeping display, selection, OCR, search, save
 * and server-connection settings in private fields that most public properties read and write
 * directly. Construction subscribes the control to a PushDataProcessor's message and connection
 * events and gives the instance a fresh GUID. It then hands the processor, the receiver and that
 * identifier to a WSConnectionManager and connects the license client. Once loaded into the visual
 * tree, the control fixes its flow direction, restores the selection and visible-area defaults if
 * they are missing, creates its resource handle and initializes the data processor. A few setters
 * have side effects: Page navigates, Fit redraws, EnableSelectionType swaps the cursor, magnifier
 * or OCR, and ScrollPosition converts between image and zoomed scroll coordinates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using CyraNia.LicenseConnection;
using CyraNia.SL.Imaging.Messages;
using CyraNia.Utilities;

namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// An image viewer/editor control for multi-page document images.
    /// </summary>
    public partial class ImgEdit : Control, IDisposable
    {
        #region Private Variables

        /// <summary>
        /// Visual elements that start null, which is why ScrollPosition and EnableSelectionType
        /// test scrollViewer and pageImage before using them.
        /// </summary>
        private Grid rootGrid;
        private Canvas imageCanvas;
        private ScrollViewer scrollViewer;
        private Border imageBorder;
        private Image pageImage;
        private BitmapImage bitmapImage;
        /// <summary>
        /// Created in the Loaded handler rather than the constructor, so it stays null until the
        /// control has loaded at least once.
        /// </summary>
        private ImageResourceHandle imageResources;

        private double fitWidth;
        private double fitHeight;
        private int pageWidth;
        private int pageHeight;
        private bool isSelecting;
        private Shape selectionShape;
        private Point mouseDownPoint;
        /// <summary>
        /// Backs EnableSelectionType, whose setter drives cursor, selection, magnifier and OCR
        /// changes; it holds the enum's zero value until first set.
        /// </summary>
        private ICSelectionType selectionType;
        /// <summary>
        /// Backs the read-only HasSelectionRectangle property.
        /// </summary>
        private bool hasSelection;
        private bool isPanning;
        private PushDataReceiver pushReceiver;
        /// <summary>
        /// Backs the read-only ConnectionStatus property; no public setter changes it.
        /// </summary>
        private ICConnectionStatus connectionStatus;
        private int reconnectAttempts;
        private FileStream imageStream;
        private int pageCount;
        /// <summary>
        /// Shared by Page and SelectedPage, so both properties report the same number.
        /// </summary>
        private int currentPage;
        private ICImageFit imageFit;
        private bool isDisposed;
        private ICPritaRiaression pritaRiaression;
        private bool compressStream;
        private bool isRemoteFile;
        private ICImageOCRLanguages ocrLanguage;
        private bool numericOnlyEnabled;
        private bool autoOrientationEnabled;
        private int searchStartPage;
        private int searchPage;
        private CyraNia.Imaging.ICImageWordList ocrWordList;
        private bool isSearching;
        private bool isOcrBusy;
        private ICImageWordList searchWordList;
        private PageProperties pageProperties;
        private PageMetadata pageMetadata;
        private PagePaperSize pagePaperSize;
        private ImageProperties imageProperties;
        private Image magnifierImage;
        private EllipseGeometry magnifierClip;
        private CyraNia.Imaging.Contracts.ICSecurityValues securityValues;
        private CyraNia.LicenseConnection.Client licenseClient;
        /// <summary>
        /// Set once in the constructor to a new GUID string and passed to the connection manager.
        /// </summary>
        private string connectionIdentifier;
        private bool isConnected;
        private bool isReconnecting;
        private StackPanel licenseNoticePanel;
        private WSConnectionManager connectionManager;
        private string serverFilesFolder;
        private string saveRemotePath;

        /// <summary>
        /// Backing delegates for the control's notifications; each one starts null.
        /// </summary>
        private ImageLoadedEventHandler imageLoadedHandler;
        private ImageChangedDelegate imageChangedHandler;
        private ImageSavedEventHandler imageSavedHandler;
        private AnnotationsSavedEventHandler annotationsSavedHandler;
        private ImageClosedEventHandler imageClosedHandler;
        private PageLoadedEventHandler pageLoadedHandler;
        private PageChangedDelegate pageChangedHandler;
        private PageDisplayedDelegate pageDisplayedHandler;
        private PageRepaintedEventHandler pageRepaintedHandler;
        private PageNavigatedEventHandler pageNavigatedHandler;
        private SelectionStartedEventHandler selectionStartedHandler;
        private SelectionEventHandler selectionHandler;
        private SelectionFinishedEventHandler selectionFinishedHandler;
        private OCRCompletedEventHandler ocrCompletedHandler;
        private OCRZoneCompletedEventHandler ocrZoneCompletedHandler;
        private TextSearchCompletedEventHandler textSearchCompletedHandler;
        private MouseButtonEventHandler mouseLeftButtonDownHandler;
        private ErrorOccurredEventHandler errorOccurredHandler;
        private WorkingProgressEventHandler workingProgressHandler;
        private WorkingStartedEventHandler workingStartedHandler;
        private WorkingFinishedEventHandler workingFinishedHandler;
        private ConnectionStatusChangedEventHandler connectionStatusChangedHandler;
        private ServerFilesListedCompletedEventHandler serverFilesListedHandler;
        private PageCachedDelegate pageCachedHandler;
        private TextSelectionCompletedEventHandler textSelectionCompletedHandler;

        /// <summary>
        /// The visible area starts at an empty rectangle at the origin, never null, so later
        /// code can read it before any selection is made.
        /// </summary>
        private VisibleArea visibleArea = new VisibleArea(new Point(0, 0), new Size(0, 0));
        private Point startPoint = new Point(0, 0);
        /// <summary>
        /// Non-null from construction, so SelectionRectangle returns an empty rectangle at the
        /// origin rather than null until a selection replaces it.
        /// </summary>
        private SelectionEventArgs selectionArgs = new SelectionEventArgs(new Point(0, 0), new Size(0, 0));
        private Point panStartPoint = new Point(0, 0);
        private Point panOffset = new Point(0, 0);
        private Point panStartOffset = new Point(0, 0);
        /// <summary>
        /// Empty rather than null until WebServiceURL is assigned.
        /// </summary>
        private string serverUrl = string.Empty;
        /// <summary>
        /// Created with the field so the constructor can subscribe to its events before it
        /// configures anything else.
        /// </summary>
        private PushDataProcessor dataProcessor = new PushDataProcessor();
        /// <summary>
        /// These defaults match the DefaultValue attributes on AutoReconnect (true) and
        /// AutoReconnectMaxRetries (3).
        /// </summary>
        private bool autoReconnectEnabled = true;
        private int autoReconnectRetries = 3;
        private double handleSize = 10;
        private Color borderColor = Colors.Black;
        private Color selectionStrokeColor = Colors.Black;
        private Color selectionFillColor = Colors.White;
        private Color highlightColor = Colors.Yellow;
        /// <summary>
        /// Created with the field, so the null check in the Fit setter passes from construction on
        /// unless the field is later replaced.
        /// </summary>
        private CyraNia.Imaging.ICImage image = new CyraNia.Imaging.ICImage();
        /// <summary>
        /// Scale between image coordinates and scroll offsets, where 1 means they are equal.
        /// ScrollPosition divides by it, so it must stay non-zero for that getter to return finite
        /// coordinates.
        /// </summary>
        private double zoomLevel = 1;
        private ICImageOutputFormat outputFormat = ICImageOutputFormat.DEFAULT;
        private ICImageSavePageOptions pageOptions = ICImageSavePageOptions.All;
        /// <summary>
        /// Starts empty, and SavePageRange hands out this same list, so callers can fill it in
        /// place.
        /// </summary>
        private List<int> pageRange = new List<int>();
        /// <summary>
        /// Matches SaveJPGQuality's DefaultValue of 100.
        /// </summary>
        private long jpgQuality = 100;
        private ICImageDPISize dpiSize = ICImageDPISize.DPI_100;
        private List<ICImageOutline> outlineItems = new List<ICImageOutline>();
        private ICImageOCRType ocrType = ICImageOCRType.OEM_DEFAULT;
        private ICImageOCRPageType ocrPageType = ICImageOCRPageType.SelectedPage;
        private string ocrWhiteList = string.Empty;
        private string blackList = string.Empty;
        private string searchText = string.Empty;
        private SelectionEventArgs lastSelectionArgs = new SelectionEventArgs(new Point(0, 0), new Size(0, 0));
        /// <summary>
        /// These start at -1, below any zero-based index, so they read as unset until something
        /// assigns them.
        /// </summary>
        private int currentLineIndex = -1;
        private int previousLineIndex = -1;
        private int anchorLineIndex = -1;
        private int firstWordIndex = -1;
        /// <summary>
        /// Magnification factor and lens radius. The radius is exposed by MagnifyingGlassRadius,
        /// whose default of 40 matches the value here.
        /// </summary>
        private double magnifierScale = 2;
        private double magnifierRadius = 40;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the <see cref="ImgEdit"/> class.
        /// </summary>
        public ImgEdit()
        {
            // Makes the framework look up the default style keyed by this type rather than by a
            // base class.
            this.DefaultStyleKey = typeof(ImgEdit);
            // The handlers attach before the processor is given to the connection manager below,
            // so they are already in place when the manager receives it.
            dataProcessor.ProcessSavedData += new Action<MessageData>(Processor_ProcessSavedData);
            dataProcessor.ProcessReceivedData += new Action<MessageData>(Processor_ProcessReceivedData);
            dataProcessor.ProcessManagementData += new Action<MessageData>(HandleImageManagement);
            dataProcessor.ProcessInformationData += new Action<MessageData>(Processor_ProcessInformationData);
            dataProcessor.ConnectionStarted += new Action<MessageData>(Processor_ConnectionStarted);
            // ConnectionEnded and ConnectionPing carry plain EventArgs, unlike the message events
            // above, so they take EventHandler delegates.
            dataProcessor.ConnectionEnded += new EventHandler(Processor_ConnectionEnded);
            dataProcessor.ConnectionPing += new EventHandler(Processor_ConnectionPing);
            // Setup that needs the control in the visual tree is deferred to the Loaded event.
            this.Loaded += new RoutedEventHandler(ImgEdit_Loaded);
            // Each instance gets its own GUID string, so two controls on one page hand distinct
            // identifiers to their connection managers.
            connectionIdentifier = System.Guid.NewGuid().ToString();
            // This must run before the lines below: ConnectionManager only returns the field, so
            // reading it earlier would give null and the following assignments would throw.
            SetConnectionManager(new WSConnectionManager());
            ConnectionManager.DataProcessor = dataProcessor;
            ConnectionManager.DataReceiver = pushReceiver;
            ConnectionManager.ConnectionIdentifier = connectionIdentifier;
            // Runs last, after the connection manager has been fully configured.
            ConnectLicenseClient();
        }

        #endregion

        # region Public Members

        /// <summary>
        /// Gets or sets the image manager web service url.
        /// </summary>
        [Category("ImgEdit Connectivity"), Description("Gets or sets the image manager web service url.")]
        public string WebServiceURL
        {
            get { return serverUrl; }
            set { serverUrl = value; }
        }

        /// <summary>
        /// Gets or sets the auto reconnection value.
        /// </summary>
        [Category("ImgEdit Connectivity"), Description("Gets or sets the auto reconnection value."), DefaultValue(true)]
        public bool AutoReconnect
        {
            get { return autoReconnectEnabled; }
            set { autoReconnectEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the auto reconnection maximum retries value.
        /// </summary>
        [Category("ImgEdit Connectivity"), Description("Gets or sets the auto reconnection maximum retries value."), DefaultValue(3)]
        public int AutoReconnectMaxRetries
        {
            get { return autoReconnectRetries; }
            set { autoReconnectRetries = value; }
        }

        /// <summary>
        /// Gets the service connection manager.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false), Category("ImgEdit"), Description("Gets the service connection manager.")]
        public WSConnectionManager ConnectionManager
        {
            // Read-only to callers; only SetConnectionManager changes the field.
            get { return connectionManager; }
        }

        private void SetConnectionManager(WSConnectionManager manager)
        {
            connectionManager = manager;
        }

        /// <summary>
        /// Gets the service connection status.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets the service connection status.")]
        public ICConnectionStatus ConnectionStatus
        {
            get { return connectionStatus; }
        }

        /// <summary>
        /// Gets the Actual image ICImage object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false), Category("ImgEdit"), Description("Gets the Actual image ICImage object.")]
        public CyraNia.Imaging.ICImage ICActualImage
        {
            // Returns the held image object itself, so changes made through it affect the image
            // this control keeps.
            get { return image; }
        }

        /// <summary>
        /// Gets or sets the image file stream.
        /// </summary>
        [Category("ImgEdit"), Description("Gets or sets the image file stream.")]
        public FileStream ImageFileStream
        {
            // Stores the stream exactly as given; this property does not open, rewind or dispose
            // it.
            get { return imageStream; }
            set { imageStream = value; }
        }

        /// <summary>
        /// Gets the configured server files folder.
        /// </summary>
        [Category("ImgEdit"), Description("Gets the configured server files folder.")]
        public string ServerFilesFolder
        {
            get { return serverFilesFolder; }
        }

        /// <summary>
        /// A private setter, which keeps ServerFilesFolder read-only to callers.
        /// </summary>
        private void SetServerFilesFolder(string folder)
        {
            serverFilesFolder = folder;
        }

        /// <summary>
        /// Gets or sets the displayed image page number.
        /// </summary>
        [Category("ImgEdit"), Description("Gets or sets the displayed image page number."), DefaultValue(0)]
        public int Page
        {
            get { return currentPage; }
            set
            {
                // Navigation runs while currentPage still holds the old page, so reading Page
                // during NavigateToPage gives the previous number. The field is then updated to
                // the requested value unless NavigateToPage throws.
                NavigateToPage(value);
                currentPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the displayed image fit.
        /// </summary>
        [Category("ImgEdit"), Description("Gets or sets the displayed image fit."), DefaultValue(ICImageFit.FitToWidth)]
        public ICImageFit Fit
        {
            get { return imageFit; }
            set
            {
                // Stored before the redraw so that ShowCurrentPage sees the new fit.
                imageFit = value;
                if (image != null)
                {
                    ShowCurrentPage();
                }
            }
        }

        /// <summary>
        /// Gets the number of pages in the loaded image.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets the number of pages of the displayed image."), DefaultValue(0)]
        public int PageCount
        {
            get { return pageCount; }
        }

        /// <summary>
        /// Gets the current displayed image zoom value.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets the current displayed image zoom value."), DefaultValue(0.5)]
        public double GetImageZoom
        {
            // Reports the zoom field, which is 1 until something changes it.
            get { return zoomLevel; }
        }

        /// <summary>
        /// Gets the selected page number.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets the selected page number."), DefaultValue(0)]
        public int SelectedPage
        {
            // Reads the same field as Page, so it always reports the same number.
            get { return currentPage; }
        }

        /// <summary>
        /// Gets or sets the control scroll position.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets or sets the control scroll position.")]
        public Point ScrollPosition
        {
            get
            {
                if (scrollViewer != null)
                {
                    // Divides the scroll offsets by the zoom to give unzoomed image coordinates;
                    // at zoom 2, an offset of (400, 300) becomes (200, 150).
                    return new Point(scrollViewer.HorizontalOffset / zoomLevel, scrollViewer.VerticalOffset / zoomLevel);
                }
                // Before a scroll viewer is assigned, the position reads as the origin.
                return new Point();
            }
            set
            {
                // A position set before the scroll viewer exists is ignored.
                if (scrollViewer != null)
                {
                    // Refreshes layout first so the scroll extent reflects the current content
                    // size; otherwise the requested offsets could be limited by an outdated
                    // extent.
                    scrollViewer.UpdateLayout();
                    // Multiplies back by the zoom, the inverse of the getter: (200, 150) at zoom 2
                    // scrolls to (400, 300).
                    scrollViewer.ScrollToHorizontalOffset(value.X * zoomLevel);
                    scrollViewer.ScrollToVerticalOffset(value.Y * zoomLevel);
                }
            }
        }

        /// <summary>
        /// Gets or sets the image selection type.
        /// </summary>
        [Category("ImgEdit"), Description("Gets or sets the image selection type."), DefaultValue(ICSelectionType.Default)]
        public ICSelectionType EnableSelectionType
        {
            get
            {
                return selectionType;
            }
            set
            {
                // Stored first so that the methods called below see the new mode.
                selectionType = value;
                // Any drag in progress is abandoned whenever the mode changes.
                isSelecting = false;
                if (value == ICSelectionType.Default)
                {
                    // Default mode restores the arrow cursor and clears any selection shape.
                    if (pageImage != null) pageImage.Cursor = Cursors.Arrow;
                    ClearSelectionRectangle();
                }
                else if (value == ICSelectionType.HandPan)
                {
                    if (pageImage != null) pageImage.Cursor = Cursors.Hand;
                }
                else if (value == ICSelectionType.MagnifyingGlass)
                {
                    // The lens is only built once the page image exists; otherwise the mode is set
                    // without a magnifier and no cursor change.
                    if (pageImage != null)
                    {
                        pageImage.Cursor = Cursors.Arrow;
                        CreateMagnifier();
                    }
                }
                else if (value == ICSelectionType.TextSelection)
                {
                    // Text selection starts OCR and leaves the cursor as it was.
                    StartOcr();
                }
                // Every mode other than the magnifying glass removes the lens, so leaving that
                // mode tears it down.
                if (value != ICSelectionType.MagnifyingGlass)
                {
                    RemoveMagnifier();
                }
                // Writes the requested mode again, so it is the final value even if a method
                // called above changed the field.
                selectionType = value;
            }
        }

        /// <summary>
        /// Gets the has selection rectangle value.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets the has selection rectangle value."), DefaultValue(false)]
        public bool HasSelectionRectangle
        {
            get { return hasSelection; }
        }

        /// <summary>
        /// Gets the selection rectangle values.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets the selection rectangle values."), DefaultValue(null)]
        public SelectionEventArgs SelectionRectangle
        {
            // Returns the stored arguments object itself, not a copy.
            get { return selectionArgs; }
        }

        /// <summary>
        /// Gets or sets the output image format.
        /// </summary>
        [Category("ImgEdit Output"), Description("Gets or sets the output image format.")]
        public ICImageOutputFormat SaveImageFormat
        {
            get { return outputFormat; }
            set { outputFormat = value; }
        }

        /// <summary>
        /// Gets or sets the output image compression.
        /// </summary>
        [Category("ImgEdit Output"), Description("Gets or sets the output image compression.")]
        public ICPritaRiaression SavePritaRiaression
        {
            get { return pritaRiaression; }
            set { pritaRiaression = value; }
        }

        /// <summary>
        /// Gets or sets the output image save page option.
        /// </summary>
        [Category("ImgEdit Output"), Description("Gets or sets the output image save page option.")]
        public ICImageSavePageOptions SavePageOptions
        {
            get { return pageOptions; }
            set { pageOptions = value; }
        }

        /// <summary>
        /// Gets or sets the output image save page range.
        /// </summary>
        [Category("ImgEdit Output"), Description("Gets or sets the output image save page range."), DefaultValue(0)]
        public List<int> SavePageRange
        {
            // Replaces the list by reference; a null value is stored as given.
            get { return pageRange; }
            set { pageRange = value; }
        }

        /// <summary>
        /// Gets or sets the output jpg image save quality.
        /// </summary>
        [Category("ImgEdit Output"), Description("Gets or sets the output jpg image save quality."), DefaultValue(100)]
        public Int64 SaveJPGQuality
        {
            get { return jpgQuality; }
            set { jpgQuality = value; }
        }

        /// <summary>
        /// Gets or sets the save compressed stream value.
        /// </summary>
        [Category("ImgEdit Output"), Description("Gets or sets the save compressed stream value.")]
        public bool CompressSavedStream
        {
            get { return compressStream; }
            set { compressStream = value; }
        }

        /// <summary>
        /// Gets or sets the file save remotely.
        /// </summary>
        [Category("ImgEdit Output"), Description("Gets or sets the file save remotely."), DefaultValue(false)]
        public bool SaveAsRemoteFile
        {
            get { return isRemoteFile; }
            set { isRemoteFile = value; }
        }

        /// <summary>
        /// Gets or sets the remote file path.
        /// </summary>
        [Category("ImgEdit Output"), Description("Gets or sets the remote file path.")]
        public string SaveRemoteFilePath
        {
            get { return saveRemotePath; }
            set { saveRemotePath = value; }
        }

        /// <summary>
        /// Gets or sets the PDF view DPI size.
        /// </summary>
        [Category("ImgEdit PDF"), Description("Gets or sets the PDF view DPI size."), DefaultValue(ICImageDPISize.DPI_100)]
        public ICImageDPISize PDFViewDPISize
        {
            get { return dpiSize; }
            set { dpiSize = value; }
        }

        /// <summary>
        /// Gets the PDF outline items.
        /// </summary>
        [Browsable(false), Category("ImgEdit PDF"), Description("Gets the PDF outline items.")]
        public List<ICImageOutline> PDFOutlineItems { get { return outlineItems; } }

        /// <summary>
        /// Gets or sets the image OCR language.
        /// </summary>
        [Category("ImgEdit OCR"), Description("Gets or sets the image OCR language.")]
        public ICImageOCRLanguages ImageOCRLanguage
        {
            get { return ocrLanguage; }
            set { ocrLanguage = value; }
        }

        /// <summary>
        /// Gets or sets the image OCR type.
        /// </summary>
        [Category("ImgEdit OCR"), Description("Gets or sets the image OCR type.")]
        public ICImageOCRType ImageOCRType
        {
            get { return ocrType; }
            set { ocrType = value; }
        }

        /// <summary>
        /// Gets or sets the image OCR page type.
        /// </summary>
        [Category("ImgEdit OCR"), Description("Gets or sets the image OCR page type.")]
        public ICImageOCRPageType ImageOCRPageType
        {
            get { return ocrPageType; }
            set { ocrPageType = value; }
        }

        /// <summary>
        /// Gets or sets the OCR numeric reading only.
        /// </summary>
        [Category("ImgEdit OCR"), Description("Gets or sets the OCR numeric reading only."), DefaultValue(false)]
        public Boolean OCRNumericOnly
        {
            get { return numericOnlyEnabled; }
            set { numericOnlyEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the OCR recognition white list.
        /// </summary>
        [Category("ImgEdit OCR"), Description("Gets or sets the OCR recognition white list."), DefaultValue("")]
        public string OCRWhiteList
        {
            get { return ocrWhiteList; }
            set { ocrWhiteList = value; }
        }

        /// <summary>
        /// Gets or sets the OCR recognition black list.
        /// </summary>
        [Category("ImgEdit OCR"), Description("Gets or sets the OCR recognition black list."), DefaultValue("")]
        public string OCRBlackList
        {
            get { return blackList; }
            set { blackList = value; }
        }

        /// <summary>
        /// Gets or sets the OCR page orientation detection.
        /// </summary>
        [Category("ImgEdit OCR"), Description("Gets or sets the OCR page orientation detection."), DefaultValue(false)]
        public Boolean OCRAutoOrientation
        {
            get { return autoOrientationEnabled; }
            set { autoOrientationEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the image border color.
        /// </summary>
        [Category("ImgEdit Appearance"), Description("Gets or sets the image border color.")]
        public Color ImageBorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        /// <summary>
        /// Gets or sets the image selection stroke.
        /// </summary>
        [Category("ImgEdit Appearance"), Description("Gets or sets the image selection stroke.")]
        public Color ImageSelectionStroke
        {
            get { return selectionStrokeColor; }
            set { selectionStrokeColor = value; }
        }

        /// <summary>
        /// Gets or sets the image selection fill color.
        /// </summary>
        [Category("ImgEdit Appearance"), Description("Gets or sets the image selection fill color.")]
        public Color ImageSelectionColor
        {
            get { return selectionFillColor; }
            set { selectionFillColor = value; }
        }


        /// <summary>
        /// Gets or sets the text search highlight color.
        /// </summary>
        [Category("ImgEdit Appearance"), Description("Gets or sets the text search highlight color.")]
        public Color SearchHighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }

        /// <summary>
        /// Gets or sets the magnifying glass radius.
        /// </summary>
        [Category("ImgEdit Magnifying Glass"), Description("Gets or sets the magnifying glass radius."), DefaultValue(40)]
        public Double MagnifyingGlassRadius
        {
            get { return magnifierRadius; }
            // Only stores the value; this setter does not rebuild a lens that already exists.
            set { magnifierRadius = value; }
        }

        /// <summary>
        /// Gets the displayed page properties.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets the displayed page properties.")]
        public PageProperties ImagePageProperties
        {
            get { return pageProperties; }
        }

        /// <summary>
        /// Gets or sets the displayed page metadata.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets or sets the displayed page metadata.")]
        public PageMetadata ImagePageMetadata
        {
            get { return pageMetadata; }
            set { pageMetadata = value; }
        }

        /// <summary>
        /// Gets or sets the displayed page paper size.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets or sets the displayed page paper size.")]
        public PagePaperSize ImagePagePaperSize
        {
            get { return pagePaperSize; }
            set { pagePaperSize = value; }
        }

        /// <summary>
        /// Gets the loaded image properties.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets the loaded image properties.")]
        public ImageProperties ImageFileProperties
        {
            get { return imageProperties; }
        }

        /// <summary>
        /// Gets the image display canvas.
        /// </summary>
        [Browsable(false), Category("ImgEdit"), Description("Gets the image display canvas.")]
        public Canvas ImageEditCanvas
        {
            // Null until the canvas field has been assigned.
            get { return imageCanvas; }
        }
        #endregion

        #region Events
        #region ImgEdit Event Handler Implementations - Events to Call

        /// <summary>
        /// Handles the control's Loaded event.
        /// </summary>
        /// <param name="sender">Source of this event.</param>
        /// <param name="e">Event data specific to this event.</param>
        protected void ImgEdit_Loaded(object sender, RoutedEventArgs e)
        {
            // Forces left-to-right layout whatever the parent uses, so the image and its X
            // coordinates are not mirrored inside a right-to-left layout.
            this.FlowDirection = System.Windows.FlowDirection.LeftToRight;

            // These fields are initialized where they are declared; the checks here restore the
            // empty defaults if something has set them to null before loading.
            if (visibleArea == null)
            { visibleArea = new VisibleArea(new Point(0, 0), new Size(0, 0)); }

            if (selectionArgs == null)
            { selectionArgs = new SelectionEventArgs(new Point(0, 0), new Size(0, 0)); }

            // Loaded can fire more than once, for example when the control is removed from the
            // tree and added back. Each time, a new handle is created and replaces the previous
            // one.
            imageResources = new ImageResourceHandle(this);
            // Runs only after the resource handle exists.
            InitializeDataProcessor();
        }
        #endregion
        #endregion
    }
}
