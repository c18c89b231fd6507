/*
 * Shows the pages of one image, or a list of image files or byte arrays, as a scrollable grid of
 * Thumbnail controls, and keeps that grid in step with an image manager and an optional editor
 * control. Each load clears the old state, builds one hidden Thumbnail per item inside the
 * template grid and places them with a layout routine. Viewport checks then queue the visible
 * items, and a DispatcherTimer hands them to the ICImageThumbnails loader in batches. Page edits
 * patch the grid in place, mouse events drive selection and dragging, and OnApplyTemplate must run
 * before any load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Resources;
using System.Windows.Automation;
using System.Windows.Threading;
using CyraNia.Imaging;
using CyraNia.Environment;
using CyraNia.WPF.Utilities;
using CyraNia.WPF.AppResources.Dialogs;
using ReflectionHelper = CyraNia.WPF.Utilities.Reflection.Helper;
using DisplayLayout = CyraNia.WPF.ImgThumbnails.DisplayLayout;
using ICTraceOutputType = CyraNia.Shared.Common.ICTraceOutputType;

namespace CyraNia.WPF.Imaging
{
    [LicenseProvider(typeof(ImgThumbnails.ThumbnailsLicenseProvider))]
    public partial class ImgThumbnails : Control, IDisposable
    {
        /// <summary>
        /// Static, so every ImgThumbnails instance shares it. It guards only the check-and-start of
        /// the timer at the end of GetCurrentlyDisplayedThumbnails.
        /// </summary>
        private static readonly object visibleLocker = new object();
        /// <summary>
        /// Static and shared by every instance. It is taken in Timer_Tick and again inside
        /// LoadImageThumbnailsInCurrentView on the same thread; C# lock is reentrant, so the nested
        /// acquire succeeds. Loads from two controls cannot overlap.
        /// </summary>
        private static readonly object loadLocker = new object();

        /// <summary>
        /// Template parts resolved in OnApplyTemplate. They stay null until the template is
        /// applied, and every build and layout routine dereferences ctlGrid and ctlScrollViewer.
        /// </summary>
        private Border ctlBorder;
        private ScrollViewer ctlScrollViewer;
        private Grid ctlGrid;

        /// <summary>
        /// Without an editor component this is a manager created by InitializeObjects and owned by
        /// this control. With one, it is the manager read from the component by reflection, and
        /// Dispose does not close it.
        /// </summary>
        private ICImageManager imageManager;
        /// <summary>
        /// Holds a manager announced through ImageManagerCreated until that manager raises
        /// ImageManagerActivated. At that point it replaces imageManager.
        /// </summary>
        private ICImageManager createdImageManager;
        /// <summary>
        /// Loader that renders page or file thumbnails. Its ThumbnailLoaded callback fills the
        /// controls, and its ThumbnailsLoadFinished callback reopens the canLoadThumbnails gate.
        /// </summary>
        private ICImageThumbnails imageThumbnails;
        /// <summary>
        /// Optional editor control. The ImgEditComponent setter accepts only a control whose
        /// runtime type name matches a string-table entry.
        /// </summary>
        private Control imgEditComponent;

        /// <summary>
        /// Dependency property behind Registration. Its name and default value come from the string
        /// table, and it is set in the Loaded handler and in Close from the license state.
        /// </summary>
        public static readonly DependencyProperty RegistrationProperty = DependencyProperty.Register(StringTable.Get(1711468116), typeof(string), typeof(ImgThumbnails), new PropertyMetadata(StringTable.Get(1711468199)));
        /// <summary>
        /// Read only by the parameterless LoadThumbnails, and only when the manager currently holds
        /// no pages.
        /// </summary>
        private string imageFilePath = string.Empty;
        /// <summary>
        /// Last directory passed to a directory load. ImgThumbnailsRefresh rescans it when
        /// loadDirectory is true.
        /// </summary>
        private string directoryPath = string.Empty;
        /// <summary>
        /// True after a directory, file-list or byte-array load. It sends loads through the
        /// per-file path and disables dragging in Thumbnail_DragStarted.
        /// </summary>
        private bool loadDirectory;
        /// <summary>
        /// Zero means one thread per processor and is resolved lazily. The NumberWorkingThreads
        /// setter clamps the value into the range from 0 to ProcessorCount.
        /// </summary>
        private int numberWorkingThreads = 1;
        /// <summary>
        /// Raw filter text. SetFilters parses it into directoryFilters when a directory load
        /// starts.
        /// </summary>
        private string directoryFilter = string.Empty;
        /// <summary>
        /// Lower-cased entries parsed from directoryFilter. When the list is empty, GetFilePaths
        /// accepts every supported extension.
        /// </summary>
        private List<string> directoryFilters = new List<string>();
        /// <summary>
        /// One-shot flag. Page edit handlers clear it so that the editor's next ImageChanged is
        /// swallowed instead of forcing a full rebuild; that handler then sets it back to true.
        /// </summary>
        private bool reloadOnImageChanged = true;
        /// <summary>
        /// Position i in this collection always belongs to the thumbnail whose ThumbnailIndex is i.
        /// The add, insert and remove paths renumber to keep this true.
        /// </summary>
        private ThumbnailObjectCollection thumbnailObjects;
        /// <summary>
        /// Runs in parallel with thumbnailObjects and lists each item's file path or source. The
        /// loader receives it as ThumbnailItems in directory mode, and removals keep it aligned.
        /// </summary>
        private List<ThumbnailItem> fileCollection;
        /// <summary>
        /// Gap in pixels used as the outer margin and between thumbnails. The setter rejects values
        /// that are zero or below.
        /// </summary>
        private double spaceBetweenThumbnails = 20;
        /// <summary>
        /// Size of each thumbnail control. ImgThumbnailsRefresh asks the loader for 23 pixels less
        /// height, and the drag ghost centring subtracts 18 from the height.
        /// </summary>
        private Size thumbnailSize = new Size(100, 150);
        /// <summary>
        /// Extent remembered from the previous layout, reused when the items do not fill the
        /// viewport. ClearThumbnails resets it to 0, and adding or removing an item sets it to -1.
        /// </summary>
        private int lastThumbnail;
        /// <summary>
        /// Index of the current thumbnail. -1 means none is current.
        /// </summary>
        private int currentThumbnailIndex = -1;
        /// <summary>
        /// Indices of the highlighted thumbnails. It is null until the first build or selection,
        /// and it is replaced by a new list on each build.
        /// </summary>
        private List<int> selectedThumbnails;
        private string defaultThumbnailCaption = string.Empty;
        private bool showCaptionNumbers = true;
        /// <summary>
        /// Added to each zero-based index to form the caption number. For example, start 1 with
        /// caption "Page " gives "Page 1" for the first item.
        /// </summary>
        private int captionStartNumber;
        /// <summary>
        /// Item count from the last build or layout. ImgThumbnailsRefresh checks its page index
        /// against it.
        /// </summary>
        private int thumbnailsCount;
        /// <summary>
        /// Queue of indices waiting to be sent to the loader. It is created lazily by
        /// GetCurrentlyDisplayedThumbnails and emptied after each dispatch.
        /// </summary>
        private List<int> loadPages;
        /// <summary>
        /// Indices whose rectangles intersect the viewport. It is rebuilt on every scroll, resize
        /// and layout.
        /// </summary>
        private List<int> visiblePages;
        /// <summary>
        /// Gate for dispatching loads. It is false while a build runs or a batch is in flight, and
        /// true once the build ends or the loader reports ThumbnailsLoadFinished.
        /// </summary>
        private bool canLoadThumbnails;
        /// <summary>
        /// Set true only when a build has completed. ImgThumbnailsReload does nothing while it is
        /// false.
        /// </summary>
        private bool loadThumbnailsEvents;
        /// <summary>
        /// Dispatcher timer that drains loadPages. GetCurrentlyDisplayedThumbnails starts it when
        /// pages are visible, and it stops itself when nothing is left to send.
        /// </summary>
        private DispatcherTimer timer;
        private DisplayLayout displayLayout = DisplayLayout.Wrap;
        private bool drawAnnotations;
        /// <summary>
        /// Control size for which layout last ran. It lets ScrollViewer_SizeChanged skip events
        /// that do not change that size.
        /// </summary>
        private Size canvasSize = new Size(0, 0);
        /// <summary>
        /// Last scroll offset seen. It filters ScrollChanged events that leave the offset
        /// unchanged.
        /// </summary>
        private System.Windows.Point scrollPosition = new System.Windows.Point(0, 0);
        /// <summary>
        /// True only during SelectClickedThumbnail. It stops SetThumbnailSelection from scrolling
        /// the clicked item to the top-left.
        /// </summary>
        private bool isClickSelection;
        /// <summary>
        /// When false, visible thumbnails get a busy indicator, and in directory mode the timer
        /// stops after the first dispatch.
        /// </summary>
        private bool loadOnDemand = true;
        /// <summary>
        /// Page collection changes from the manager are ignored unless this is true.
        /// </summary>
        private bool loadOnCollectionChanged;
        /// <summary>
        /// One-shot flag set after an append or insert has been shown. The next editor ImageLoaded
        /// clears it instead of reloading everything.
        /// </summary>
        private bool imageLoadedByThumbnails;
        /// <summary>
        /// Copied into each Thumbnail's DragStartDelay when the thumbnail is built.
        /// </summary>
        private int dragStartDelay = 1000;
        /// <summary>
        /// Zero-sized overlay canvas that hosts the drag ghost. It is kept as the last child of
        /// ctlGrid so that it draws above the thumbnails.
        /// </summary>
        private Canvas controlsContainer;
        /// <summary>
        /// True from a drag start until the next left button down or up. While it is true, mouse
        /// moves carry the drag ghost.
        /// </summary>
        private bool isMouseDown;
        /// <summary>
        /// Half-transparent copy of the dragged thumbnail. It is created in SetDragControl and
        /// disposed when the mouse button handler ends the drag.
        /// </summary>
        private Thumbnail dragControl;
        /// <summary>
        /// Top-left of the drag ghost in grid coordinates. It is offset from the cursor so that the
        /// ghost is centred on it.
        /// </summary>
        private System.Windows.Point pointWhereMouseDown = new System.Windows.Point(0, 0);
        /// <summary>
        /// Index of the thumbnail currently marked as the drop target, or -1. It is reported as the
        /// target in ThumbnailDragFinished.
        /// </summary>
        private int dragOverIndex = -1;
        /// <summary>
        /// When false, a drag still selects and raises ThumbnailDragStarted, but no ghost is
        /// created, so the move and release handlers do nothing visual.
        /// </summary>
        private bool loadThumbnailsOnDemand = true;
        /// <summary>
        /// The appearance fields are copied into brushes when each thumbnail is built. Changing
        /// them afterwards affects only thumbnails built later.
        /// </summary>
        private Color thumbnailSelectionBorderColor = Colors.Black;
        private Color thumbnailBorderColor = Colors.Black;
        private Color thumbnailBackground = Colors.LightGray;
        private Thickness thumbnailSelectionThickness = new Thickness(2, 2, 2, 2);
        private Color thumbnailHighlightColor = Colors.White;
        private Color thumbnailCaptionForeground = Colors.Black;
        /// <summary>
        /// Static, so it applies to every instance. The license provider sets it to true for any
        /// non-runtime license context, which makes construction and InitializeObjects stop early.
        /// </summary>
        internal static bool ForDesign = false;
        /// <summary>
        /// License obtained at construction. Its LicenseKey is passed to the ICImageManager
        /// constructor, and Dispose disposes it.
        /// </summary>
        private License licence = null;
        /// <summary>
        /// Random GUID string generated for each instance at construction.
        /// </summary>
        private string developerMachineKey;
        /// <summary>
        /// True while the trial panel occupies ctlGrid. It blocks repeated display and
        /// resize-driven relayout.
        /// </summary>
        private bool isTrialMessageDisplayed;
        /// <summary>
        /// Set when the trial panel was requested before the template existed. OnApplyTemplate
        /// shows the panel once the grid is available.
        /// </summary>
        private bool sendTrialMessage;
        /// <summary>
        /// Trace settings kept here and pushed into the image manager whenever either one is set or
        /// a manager is initialised.
        /// </summary>
        private ICTraceOutputType traceOutputType;
        private string errorFilePath;

        /// <summary>
        /// Backing delegates for the public events. The accessors below update them with
        /// compare-and-swap, and the handlers invoke them after a null check.
        /// </summary>
        private ThumbnailLoadedHandler thumbnailLoaded;
        private ThumbnailSelectedHandler thumbnailSelected;
        private ThumbnailDoubleClickHandler thumbnailDoubleClick;
        private ThumbnailMouseLeftButtonDownHandler thumbnailMouseLeftButtonDown;
        private ThumbnailMouseRightButtonDownHandler thumbnailMouseRightButtonDown;
        private ThumbnailMouseEnterHandler thumbnailMouseEnter;
        private ThumbnailMouseLeaveHandler thumbnailMouseLeave;
        private MouseLeftButtonDownHandler mouseLeftButtonDown;
        private ThumbnailDragStartedHandler thumbnailDragStarted;
        private ThumbnailDragFinishedHandler thumbnailDragFinished;
        private ErrorOccurredEventHandler errorOccurred;
        /// <summary>
        /// Zero means no limit. Otherwise the value caps the column count in the Vertical and Wrap
        /// layouts and the row count in the Horizontal layout.
        /// </summary>
        private int thumbnailsMaxRows;
        /// <summary>
        /// Message of the last caught exception. Most catch blocks store it only when an
        /// ErrorOccurred handler is attached.
        /// </summary>
        private string lastError;

        static ImgThumbnails()
        {
            // Points the default style key at this type, so WPF looks up the theme style defined
            // for ImgThumbnails instead of the one for Control.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImgThumbnails), new FrameworkPropertyMetadata(typeof(ImgThumbnails)));
        }

        #region Constructors

        /// <summary>
        /// Default Image thumbnails constructor.
        /// </summary>
        public ImgThumbnails()
        {
            // The parameterless constructor lets the license manager resolve the license through
            // the provider named in the class attribute.
            InitializeControl(null);
        }

        /// <summary>
        /// Default Image thumbnails constructor.
        /// </summary>
        /// <param name="lic">License; either null or the developer's license.</param>		
        public ImgThumbnails(License lic)
        {
            // A non-null license skips the call to LicenseManager.Validate, and that license's key
            // is then used to create the image manager.
            InitializeControl(lic);
        }

        /// <summary>
        /// Shared construction step. It obtains the license, wires Loaded, and outside design mode
        /// hooks mouse routing and creates the collections and the timer.
        /// </summary>
        private void InitializeControl(License lic)
        {
            DefaultStyleKey = typeof(ImgThumbnails);
            // LicenseManager.Validate calls ThumbnailsLicenseProvider.GetLicense, which returns a
            // license on every path that does not throw.
            if (lic == null) licence = System.ComponentModel.LicenseManager.Validate(typeof(ImgThumbnails), this);
            else licence = lic;
            // A fresh GUID is generated for each instance.
            Guid id = Guid.NewGuid();
            developerMachineKey = id.ToString();
            // Loaded is wired before the design check, so the design surface still runs the Loaded
            // handler.
            Loaded += new RoutedEventHandler(ImgThumbnails_Loaded);
            // In design mode the control stops here, so thumbnailObjects, fileCollection,
            // visiblePages and the timer all stay null.
            if (ForDesign) return;
            // Passing true as handledEventsToo makes these handlers fire even when a child
            // Thumbnail has already handled the mouse event. Button down and button up share one
            // handler that ends any drag.
            AddHandler(Control.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ImgThumbnails_MouseButton), true);
            AddHandler(Control.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ImgThumbnails_MouseButton), true);
            AddHandler(Control.MouseMoveEvent, new MouseEventHandler(ImgThumbnails_MouseMove), true);
            // The collection receives its owner, and its Add and Remove notifications are routed
            // to ThumbnailObjects_CollectionChanged.
            thumbnailObjects = new ThumbnailObjectCollection(this);
            thumbnailObjects.CollectionChanged += new ThumbnailObjectCollection.CollectionChangedHandler(ThumbnailObjects_CollectionChanged);
            fileCollection = new List<ThumbnailItem>();
            visiblePages = new List<int>();
            // Only creates and wires the timer. GetCurrentlyDisplayedThumbnails starts it later.
            InitializeTimer();
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        public void Dispose()
        {
            // The standard dispose pattern: release managed resources, then tell the GC that no
            // finalizer call is needed.
            Dispose(true);
            // SuppressFinalize tells the runtime not to call a finalizer for this object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release managed resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // There is no unmanaged state, so a call with disposing false does nothing.
            if (!disposing) return;
            // Close runs first because it reads imageManager and clears the thumbnails, and the
            // later steps null both out.
            Close();
            if (licence != null)
            {
                licence.Dispose();
                licence = null;
            }
            // With an editor component, only the reflection-attached handlers are removed. The
            // manager belongs to the component and is left open.
            if (imgEditComponent != null) ReflectionHelper.RemoveEventHandlers(imgEditComponent);
            // A manager this control created is unsubscribed from all ten of its events, then
            // closed and disposed.
            if (imgEditComponent == null && imageManager != null)
            {
                imageManager.PageChanged -= new ICImageManager.PageChangedDelegate(ImageManager_PageChanged);
                imageManager.ImageManagerCreated -= new ICImageManager.ImageManagerCreatedEventHandler(ImageManager_ImageManagerCreated);
                imageManager.DeletedPageFinished -= new ICImageManager.DeletedPageFinishedDelegate(ImageManager_DeletedPageFinished);
                imageManager.InsertedPageFinished -= new ICImageManager.InsertedPageFinishedDelegate(ImageManager_InsertedPageFinished);
                imageManager.AppendedPageFinished -= new ICImageManager.AppendedPageFinishedDelegate(ImageManager_AppendedPageFinished);
                imageManager.InsertedPage -= new ICImageManager.InsertedPageDelegate(ImageManager_InsertedPage);
                imageManager.AppendedPage -= new ICImageManager.AppendedPageDelegate(ImageManager_AppendedPage);
                imageManager.MovedPageFinished -= new ICImageManager.MovedPageFinishedDelegate(ImageManager_MovedPageFinished);
                imageManager.PageCollectionChanged -= new ICImageManager.PageCollectionChangedDelegate(ImageManager_PageCollectionChanged);
                imageManager.ImageDisposing -= new ICImageManager.ImageDisposingDelegate(ImageManager_ImageDisposing);
                imageManager.Close();
                imageManager.Dispose();
                imageManager = null;
            }
            // The scroll viewer exists only after OnApplyTemplate, hence the null checks before
            // unhooking its handlers.
            if (ctlScrollViewer != null)
                ctlScrollViewer.SizeChanged -= new SizeChangedEventHandler(ScrollViewer_SizeChanged);
            if (ctlScrollViewer != null)
                ctlScrollViewer.ScrollChanged -= new ScrollChangedEventHandler(ScrollViewer_ScrollChanged);
            Loaded -= ImgThumbnails_Loaded;
            // These remove the routed handlers added with handledEventsToo in InitializeControl.
            RemoveHandler(Control.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ImgThumbnails_MouseButton));
            RemoveHandler(Control.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ImgThumbnails_MouseButton));
            RemoveHandler(Control.MouseMoveEvent, new MouseEventHandler(ImgThumbnails_MouseMove));
            // Unhooking before Clear keeps the clear from reaching
            // ThumbnailObjects_CollectionChanged through this subscription.
            if (thumbnailObjects != null)
            {
                thumbnailObjects.CollectionChanged -= new ThumbnailObjectCollection.CollectionChangedHandler(ThumbnailObjects_CollectionChanged);
                thumbnailObjects.Clear();
                thumbnailObjects = null;
            }
            if (fileCollection != null)
            {
                fileCollection.Clear();
                fileCollection = null;
            }
            // The Tick handler is removed and the timer stopped, so no queued tick can reach
            // Timer_Tick after disposal.
            if (timer != null)
            {
                timer.Tick -= new EventHandler(Timer_Tick);
                if (timer.IsEnabled) timer.Stop();
                timer = null;
            }
            // The loader is unsubscribed before it is disposed, so late callbacks do not reach
            // this control.
            if (imageThumbnails != null)
            {
                imageThumbnails.ThumbnailLoaded -= new ICImageThumbnails.ThumbnailLoadedDelegate(ImageThumbnails_ThumbnailLoaded);
                imageThumbnails.ThumbnailsLoadFinished -= new ICImageThumbnails.ThumbnailsLoadFinishedDelegate(ImageThumbnails_ThumbnailsLoadFinished);
                imageThumbnails.Dispose();
                imageThumbnails = null;
            }
        }

        #endregion

        /// <summary>
        /// Occurs when the control has finished loading.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="e">Event argument.</param>
        protected void ImgThumbnails_Loaded(object sender, RoutedEventArgs e)
        {
            // Pins left-to-right flow so that the left margins and Canvas offsets computed by the
            // layout routines are not mirrored.
            FlowDirection = FlowDirection.LeftToRight;
            // Passing false keeps any manager or loader that already exists and only creates the
            // missing ones.
            if (!Helper.IsInDesignMode) InitializeObjects(false);
            // A freshly loaded control shows no thumbnails until a Load call. ClearThumbnails may
            // also place the trial panel.
            canLoadThumbnails = false;
            ClearThumbnails();
            // When no license is present, or the license lacks the product named in the string
            // table, Registration shows the machine's CPU key code. Otherwise it gets a fixed
            // string-table value.
            if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains(StringTable.Get(1711468404)))
            {
                Registration = LicenseInstance.CPUKeyCode;
                return;
            }
            Registration = StringTable.Get(1711468164);
        }
        #endregion "Constructors"

        #region Event Handling methods

        /// <summary>
        /// Loads the thumbnails of the currently displayed pages on every timer tick.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="e">Event arguments.</param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Each tick tries to send the queued visible pages to the loader.
            try
            {
                // LoadImageThumbnailsInCurrentView takes the same lock again, which C# permits on
                // the same thread.
                lock (loadLocker)
                {
                    LoadImageThumbnailsInCurrentView();
                }
            }
            catch
            {
                // Any failure stops the timer so the error does not repeat on every tick. The next
                // scroll, resize or layout restarts it.
                if (timer != null && timer.IsEnabled) timer.Stop();
            }
        }

        /// <summary>
        /// Template handling if and when it is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The three template parts are looked up by string-table names. A missing part throws,
            // so a custom template must provide all three.
            ctlBorder = this.GetTemplateChild(StringTable.Get(1711468271)) as Border;
            if (ctlBorder == null) throw new Exception(StringTable.Get(1711468272));
            ctlScrollViewer = this.GetTemplateChild(StringTable.Get(1711467823)) as ScrollViewer;
            if (ctlScrollViewer == null) throw new Exception(StringTable.Get(1711467830));
            ctlGrid = this.GetTemplateChild(StringTable.Get(1711467874)) as Grid;
            if (ctlGrid == null) throw new Exception(StringTable.Get(1711467852));
            // The overlay canvas has zero size, but Canvas does not clip by default, so the drag
            // ghost placed inside it still draws anywhere over the grid.
            if (ctlGrid != null)
            {
                controlsContainer = new Canvas();
                controlsContainer.HorizontalAlignment = HorizontalAlignment.Left;
                controlsContainer.VerticalAlignment = VerticalAlignment.Top;
                // The overlay background comes from a hex colour string in the string table.
                controlsContainer.Background = Helper.GetSolidColorFromHex(StringTable.Get(1711467963));
                controlsContainer.Width = 0.0;
                controlsContainer.Height = 0.0;
                ctlGrid.Children.Add(controlsContainer);
                // If the trial panel was requested before the grid existed, it is shown now.
                if (sendTrialMessage) DisplayTrialInformation();
            }
            // Scroll viewer events are hooked only here, so resize and scroll tracking begin once
            // the template is applied.
            if (ctlScrollViewer != null)
                ctlScrollViewer.SizeChanged += new SizeChangedEventHandler(ScrollViewer_SizeChanged);
            if (ctlScrollViewer != null)
                ctlScrollViewer.ScrollChanged += new ScrollChangedEventHandler(ScrollViewer_ScrollChanged);
        }

        /// <summary>
        /// Callback for the CollectionChanged event of the thumbnail object collection.
        /// </summary>
        /// <param name="sender">From whom the call is initiated. In this case the thumbnail object collection.</param>
        /// <param name="e">The change action.</param>
        /// <param name="index">Index of the changed thumbnail object.</param>
        /// <param name="value">The changed thumbnail object.</param>
        private void ThumbnailObjects_CollectionChanged(Object sender, CollectionChangeAction e, int index, ThumbnailObject value)
        {
            // Only Add and Remove are handled; other actions are ignored. The build routines use
            // AddSilently and InsertSilently instead of this path.
            CollectionChangeAction action = e;
            switch (action)
            {
                case CollectionChangeAction.Add:
                    {
                        ThumbnailObjectAdded(index, value);
                        break;
                    }
                case CollectionChangeAction.Remove:
                    {
                        ThumbnailObjectRemoved(index, value);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Callback for the SizeChanged event of the scroll viewer.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="e">Event arguments.</param>
        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The control's own actual size is compared, not the scroll viewer's. The first event
            // after load always passes because canvasSize starts at 0 by 0. Nothing is laid out
            // while the trial panel is shown.
            if (
            (new System.Windows.Size(this.ActualWidth, this.ActualHeight) != canvasSize) && (!isTrialMessageDisplayed))
            {
                RefreshThumbnails();
                // The size is recorded after the refresh, so a resize raised during the refresh
                // with the same size is skipped.
                canvasSize = (new System.Windows.Size(this.ActualWidth, this.ActualHeight));
            }
        }

        /// <summary>
        /// Callback for the ScrollChanged event of the control.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="e">Event arguments.</param>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only a real change of offset with items present triggers a visibility pass.
            // Extent-only changes are left to SizeChanged.
            if (thumbnailObjects != null && thumbnailObjects.Count > 0 && (new System.Windows.Point(e.HorizontalOffset, e.VerticalOffset) != scrollPosition))
            {
                scrollPosition = new System.Windows.Point(e.HorizontalOffset, e.VerticalOffset);
                GetCurrentlyDisplayedThumbnails();
            }
        }

        /// <summary>
        /// Callback for the ImageManagerCreated event of the image manager.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="newImageManager">The created image manager.</param>
        private void ImageManager_ImageManagerCreated(Object sender, ICImageManager newImageManager)
        {
            // The new manager is not used yet. Only its activation makes it current.
            createdImageManager = newImageManager;
            createdImageManager.ImageManagerActivated += new ICImageManager.ImageManagerActivatedEventHandler(ImageManager_ImageManagerActivated);
        }

        /// <summary>
        /// Callback for the ImageManagerActivated event of a created image manager.
        /// </summary>
        /// <param name="sender">The activated image manager.</param>
        private void ImageManager_ImageManagerActivated(object sender)
        {
            // The sender becomes the current manager. The activation handler is one-shot and is
            // removed, and the old manager's ImageManagerCreated subscription is dropped.
            createdImageManager = sender as ICImageManager;
            if (createdImageManager == null) return;
            createdImageManager.ImageManagerActivated -= new ICImageManager.ImageManagerActivatedEventHandler(ImageManager_ImageManagerActivated);
            if (imageManager != null) imageManager.ImageManagerCreated -= new ICImageManager.ImageManagerCreatedEventHandler(ImageManager_ImageManagerCreated);
            imageManager = createdImageManager;
            if (imageThumbnails != null)
            {
                imageThumbnails.ThumbnailLoaded += new ICImageThumbnails.ThumbnailLoadedDelegate(ImageThumbnails_ThumbnailLoaded);
                imageThumbnails.ThumbnailsLoadFinished += new ICImageThumbnails.ThumbnailsLoadFinishedDelegate(ImageThumbnails_ThumbnailsLoadFinished);
                imageThumbnails.Dispose();
                imageThumbnails = null;
            }
            // With imageThumbnails now null, InitializeObjects subscribes to the new manager's
            // events and creates a fresh loader bound to it.
            InitializeObjects(false);
        }

        /// <summary>
        /// Callback for the PageCollectionChanged event of the image manager.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="arguments">Collection changed event arguments.</param>
        private void ImageManager_PageCollectionChanged(object sender, ImageCollectionChangedEventArgs arguments)
        {
            try
            {
                // Collection changes are ignored unless LoadOnCollectionChanged is set.
                if (!loadOnCollectionChanged) return;
                // The update is handed to UIThreadBeginInvoke rather than run inline. The
                // exception handler below covers only the scheduling call.
                ControlExtensions.UIThreadBeginInvoke(this, () => UpdatePageCollection(arguments));
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467922), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Occurs after a page has been appended to the image.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="index">The zero-based index of the appended page.</param>
        /// <param name="total">The total number of pages.</param>
        private void ImageManager_AppendedPage(Object sender, Int32 index, Int32 total)
        {
            try
            {
                // Clearing the flag makes the editor's next ImageChanged reset it instead of
                // rebuilding all thumbnails.
                reloadOnImageChanged = false;
                ControlExtensions.UIThreadBeginInvoke(this, () =>
                {
                    // A blank object is created whose Thumbnail points back to it. Index -1 makes
                    // ThumbnailObjectInserted append it at the end.
                    ThumbnailObject t = new ThumbnailObject();
                    t.Thumbnail = new Thumbnail();
                    t.Thumbnail.RealThumbnail = t;
                    ThumbnailObjectInserted(-1, t);
                });
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467981), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Occurs after the append operation has finished.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="index">The zero-based index of the appended page.</param>
        private void ImageManager_AppendedPageFinished(Object sender, Int32 index)
        {
            try
            {
                // The flag is cleared again because ImageChanged may arrive between the append and
                // its completion.
                reloadOnImageChanged = false;
                ControlExtensions.UIThreadBeginInvoke(this, () =>
                {
                    // Relays out all thumbnails so the appended one gets a position. The flag then
                    // tells the editor's next ImageLoaded not to reload everything.
                    RefreshThumbnails();
                    imageLoadedByThumbnails = true;
                });
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467567), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Occurs when a page has been inserted.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="index">The zero-based index of the inserted page.</param>
        /// <param name="total">The total number of pages.</param>
        private void ImageManager_InsertedPage(Object sender, Int32 index, Int32 total)
        {
            try
            {
                // Prevents the editor's following ImageChanged from triggering a full reload.
                reloadOnImageChanged = false;
                // Only the new total is passed on; the queued update receives no inserted index.
                ControlExtensions.UIThreadBeginInvoke(this, () => UpdateInsertedPage(total));
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467545), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Occurs after the insert operation has finished.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="index">The zero-based index of the inserted page.</param>
        /// <param name="total">The total number of pages.</param>
        private void ImageManager_InsertedPageFinished(Object sender, Int32 index, Int32 total)
        {
            try
            {
                ControlExtensions.UIThreadBeginInvoke(this, () =>
                {
                    // Here the flag is cleared inside the queued action, on the same call as the
                    // relayout.
                    reloadOnImageChanged = false;
                    RefreshThumbnails();
                    // This makes the editor's next ImageLoaded skip its full LoadThumbnails.
                    imageLoadedByThumbnails = true;
                });
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467643), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Occurs after a page has been deleted.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="index">The zero-based index of the deleted page.</param>
        /// <param name="total">The total number of pages.</param>
        private void ImageManager_DeletedPageFinished(Object sender, Int32 index, Int32 total)
        {
            try
            {
                // Deletion completes in a single event, so the flag and the update happen
                // together.
                reloadOnImageChanged = false;
                ControlExtensions.UIThreadBeginInvoke(this, () => UpdateDeletedPage(total));
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467605), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Occurs after a page has been moved to another position.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="count">The number of pages.</param>
        /// <param name="fromIndex">The zero-based index of the page before the move operation.</param>
        /// <param name="toIndex">The zero-based index of the page after the move operation.</param>
        private void ImageManager_MovedPageFinished(Object sender, Int32 count, Int32 fromIndex, Int32 toIndex)
        {
            try
            {
                reloadOnImageChanged = false;
                // Only the two positions are forwarded; the count argument is not used here.
                ControlExtensions.UIThreadBeginInvoke(this, () => UpdateMovedPage(fromIndex, toIndex));
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467662), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Occurs when a page has changed.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="index">The zero-based index of the changed page.</param>
        private void ImageManager_PageChanged(object sender, Int32 index)
        {
            try
            {
                // This handler leaves reloadOnImageChanged untouched, so an editor ImageChanged
                // that follows a page change still reloads.
                ControlExtensions.UIThreadBeginInvoke(this, () => UpdateChangedPage(index));
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467749), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Called when the image manager is disposing.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        private void ImageManager_ImageDisposing(object sender)
        {
            // Stops any thumbnail rendering before the manager's image goes away.
            if (imageThumbnails != null) imageThumbnails.CancelLoading();
        }

        /// <summary>
        /// Occurs when a thumbnail is loaded.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        /// <param name="index">The zero-based index of the loaded page.</param>
        /// <param name="total">The number of loaded pages.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="thumbnail">Thumbnail object.</param>
        private void ImageThumbnails_ThumbnailLoaded(Object sender, Int32 index, Int32 total, int pageNumber, PageThumbnail thumbnail)
        {
            // Uses UIThreadInvoke rather than the Begin variant used by the manager handlers,
            // passing the rendered thumbnail and its page number.
            ControlExtensions.UIThreadInvoke(this, () => UpdateLoadedThumbnail(thumbnail, pageNumber));
        }

        /// <summary>
        /// Occurs when the thumbnails load has finished.
        /// </summary>
        /// <param name="sender">From whom the call is initiated.</param>
        private void ImageThumbnails_ThumbnailsLoadFinished(object sender)
        {
            // Reopens the gate, so the next timer tick may send the next batch of queued pages.
            canLoadThumbnails = true;
        }

        /// <summary>
        /// A plain click selects the thumbnail and resets the selection, unless a modifier adds it
        /// instead.
        /// </summary>
        private void Thumbnail_Click(object sender)
        {
            SelectClickedThumbnail(sender, false);
        }

        /// <summary>
        /// With exactly Ctrl or exactly Shift held, the thumbnail joins the selection without an
        /// event. Otherwise the selection resets to it when isSelected is false, the editor is
        /// synced, and ThumbnailSelected fires.
        /// </summary>
        private void SelectClickedThumbnail(object sender, bool isSelected)
        {
            Thumbnail ctlImgTh = sender as Thumbnail;
            // While this is true, SetThumbnailSelection does not scroll, so a clicked item stays
            // where the user clicked it.
            isClickSelection = true;
            currentThumbnailIndex = ctlImgTh.ThumbnailIndex;
            if (selectedThumbnails == null)
            {
                selectedThumbnails = new List<int>();
            }
            ModifierKeys mk = Keyboard.Modifiers;
            // Comparison uses equality, so Ctrl+Shift together matches neither branch and behaves
            // like a plain click.
            if (mk == ModifierKeys.Control || mk == ModifierKeys.Shift)
            {
                if (!selectedThumbnails.Contains(ctlImgTh.ThumbnailIndex))
                    selectedThumbnails.Add(ctlImgTh.ThumbnailIndex);
                ctlImgTh.IsSelected = true;
            }
            else
            {
                // Passing true, as a drag of an already selected item does, keeps a multiple
                // selection intact.
                if (!isSelected)
                {
                    selectedThumbnails.Clear();
                    UnselectThumbnails();
                    if (!selectedThumbnails.Contains(currentThumbnailIndex))
                        SetThumbnailSelection(currentThumbnailIndex);
                }
                // The editor's integer property named in the string table is read through
                // reflection and written only when it differs from the new current index.
                if (imgEditComponent != null)
                {
                    int num = (int)ReflectionHelper.GetPropertyValue(imgEditComponent, StringTable.Get(1711467714));
                    if (currentThumbnailIndex != num)
                        ReflectionHelper.SetPropertyValue(imgEditComponent, StringTable.Get(1711467714), currentThumbnailIndex);
                }
                // The event receives the ThumbnailObject that the control points back to.
                if (thumbnailSelected != null) thumbnailSelected(this, ctlImgTh.RealThumbnail);
            }
            isClickSelection = false;
        }

        /// <summary>
        /// Handles a click reported on a selected thumbnail. A modifier removes it from the
        /// selection, a plain click collapses a multiple selection to it, and a lone selection
        /// without an editor is cleared.
        /// </summary>
        private void Thumbnail_SelectionClick(object sender)
        {
            Thumbnail ctlImgTh = sender as Thumbnail;
            ModifierKeys mk = Keyboard.Modifiers;
            // Ctrl or Shift alone deselects this item without changing currentThumbnailIndex and
            // without raising an event.
            if (mk == ModifierKeys.Control || mk == ModifierKeys.Shift)
            {
                if (selectedThumbnails.Count > 0)
                    selectedThumbnails.Remove(ctlImgTh.ThumbnailIndex);
                ctlImgTh.IsSelected = false;
                return;
            }
            // With more than one item selected, a plain click makes this the only selection, syncs
            // the editor and raises ThumbnailSelected.
            if (selectedThumbnails.Count > 1)
            {
                currentThumbnailIndex = ctlImgTh.ThumbnailIndex;
                selectedThumbnails.Clear();
                UnselectThumbnails();
                thumbnailObjects[ctlImgTh.ThumbnailIndex].Thumbnail.IsSelected = true;
                selectedThumbnails.Clear();
                if (!selectedThumbnails.Contains(currentThumbnailIndex))
                    selectedThumbnails.Add(currentThumbnailIndex);
                if (imgEditComponent != null)
                {
                    int num = (int)ReflectionHelper.GetPropertyValue(imgEditComponent, StringTable.Get(1711467714));
                    if (currentThumbnailIndex != num)
                        ReflectionHelper.SetPropertyValue(imgEditComponent, StringTable.Get(1711467714), currentThumbnailIndex);
                }
                if (thumbnailSelected != null) thumbnailSelected(this, thumbnailObjects[currentThumbnailIndex]);
            }
            else if (ImgEditComponent == null)
            {
                // Only a control without an editor may end up with no current thumbnail; with an
                // editor, the lone selection is kept.
                currentThumbnailIndex = -1;
                selectedThumbnails.Clear();
                UnselectThumbnails();
            }
        }

        /// <summary>
        /// Forwards the double click with the ThumbnailObject behind the control.
        /// </summary>
        private void Thumbnail_MouseDoubleClick(object sender)
        {
            Thumbnail ctlImgTh = sender as Thumbnail;
            if (thumbnailDoubleClick != null)
            {
                thumbnailDoubleClick(this, ctlImgTh.RealThumbnail);
            }
        }

        private void Thumbnail_DragStarted(object sender)
        {
            // Directory, file-list and byte-array views do not support dragging.
            if (!loadDirectory)
            {
                Thumbnail ctlImgTh = sender as Thumbnail;
                isMouseDown = true;
                if (loadThumbnailsOnDemand)
                {
                    // Centres the ghost on the cursor. With a 100 by 150 thumbnail the offsets are
                    // 50 and (150 - 18) / 2 = 66.
                    pointWhereMouseDown.X = pointWhereMouseDown.X - thumbnailSize.Width / 2;
                    pointWhereMouseDown.Y = pointWhereMouseDown.Y - (thumbnailSize.Height - 18) / 2;
                    SetDragControl(ctlImgTh);
                }
                int index = ctlImgTh.ThumbnailIndex;
                // Whether the item is already selected is passed on, so dragging one of several
                // selected thumbnails keeps them all selected.
                SelectClickedThumbnail(sender, SelectedThumbnails.Contains(index));
                if (thumbnailDragStarted != null)
                {
                    // The event receives the object at the dragged index, which the index
                    // invariant makes the same object the control points back to.
                    thumbnailDragStarted(this, thumbnailObjects[ctlImgTh.ThumbnailIndex]);
                }
            }
        }

        /// <summary>
        /// Forwards the button press with the ThumbnailObject behind the control; no selection
        /// happens here.
        /// </summary>
        private void Thumbnail_MouseLeftButtonDown(object sender)
        {
            Thumbnail ctlImgTh = sender as Thumbnail;
            if (thumbnailMouseLeftButtonDown != null)
            {
                thumbnailMouseLeftButtonDown(this, ctlImgTh.RealThumbnail);
            }
        }

        /// <summary>
        /// Forwards the right button press; selection is not changed.
        /// </summary>
        private void Thumbnail_MouseRightButtonDown(object sender)
        {
            Thumbnail ctlImgTh = sender as Thumbnail;
            if (thumbnailMouseRightButtonDown != null)
            {
                thumbnailMouseRightButtonDown(this, ctlImgTh.RealThumbnail);
            }
        }

        private void ImgThumbnails_MouseMove(object sender, MouseEventArgs e)
        {
            // Grid coordinates are used, the same space as the layout positions and the overlay
            // canvas.
            System.Windows.Point pos = e.GetPosition(ctlGrid);
            if (isMouseDown)
            {
                if (dragControl != null)
                {
                    // Updates the drop-target highlight before moving the ghost.
                    MarkDragOverThumbnail(new System.Windows.Point(pos.X, pos.Y));
                    // Keeps the ghost centred on the cursor with the same offsets used when the
                    // drag started.
                    pointWhereMouseDown.X = pos.X - thumbnailSize.Width / 2;
                    pointWhereMouseDown.Y = pos.Y - (thumbnailSize.Height - 18) / 2;
                    Canvas.SetLeft(dragControl, pointWhereMouseDown.X);
                    Canvas.SetTop(dragControl, pointWhereMouseDown.Y);
                    int overIndex = GetThumbnailIndexAt(pos);
                    // The dragged thumbnail itself never becomes a drop target; hovering over it
                    // or over empty space leaves dragOverIndex at -1.
                    if (overIndex != -1 && overIndex != currentThumbnailIndex)
                    {
                        dragOverIndex = overIndex;
                        return;
                    }
                    dragOverIndex = -1;
                }
            }
        }

        /// <summary>
        /// Runs on both left button down and up. It ends a drag, reports the target, clears the
        /// highlight and removes the ghost.
        /// </summary>
        private void ImgThumbnails_MouseButton(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
            if (dragControl != null)
            {
                if (thumbnailDragFinished != null)
                {
                    // With a target, both objects are reported. Without one, the target is null,
                    // provided the dragged index still exists.
                    if (dragOverIndex != -1)
                        thumbnailDragFinished(this, thumbnailObjects[dragControl.ThumbnailIndex], thumbnailObjects[dragOverIndex]);
                    else if (dragControl.ThumbnailIndex < thumbnailObjects.Count)
                        thumbnailDragFinished(this, thumbnailObjects[dragControl.ThumbnailIndex], null);
                }
            }
            // Clears the highlight on the last drop target before resetting the index.
            if (dragOverIndex != -1 && thumbnailObjects[dragOverIndex] != null)
            {
                thumbnailObjects[dragOverIndex].Thumbnail.IsDragOver = false;
            }
            dragOverIndex = -1;
            // Empties the overlay so no ghost remains visible.
            controlsContainer.Children.Clear();
            if (dragControl != null)
            {
                dragControl.Dispose();
                dragControl = null;
            }
        }

        /// <summary>
        /// Forwards the leave with the ThumbnailObject behind the control.
        /// </summary>
        private void Thumbnail_MouseLeave(Thumbnail OriginalCtlImgTh)
        {
            if (thumbnailMouseLeave != null)
            {
                thumbnailMouseLeave(this, OriginalCtlImgTh.RealThumbnail);
            }
        }

        /// <summary>
        /// Forwards the enter with the ThumbnailObject behind the control.
        /// </summary>
        private void Thumbnail_MouseEnter(Thumbnail OriginalCtlImgTh)
        {
            if (thumbnailMouseEnter != null)
            {
                thumbnailMouseEnter(this, OriginalCtlImgTh.RealThumbnail);
            }
        }

        /// <summary>
        /// Handles the editor's image change. The work is skipped entirely while the manager has
        /// thumbnails disabled.
        /// </summary>
        private void ImgEditComponent_ImageChanged(object sender)
        {
            try
            {
                if (!imageManager.DisableThumbnails)
                    ControlExtensions.UIThreadBeginInvoke(this, () =>
                    {
                        // A pending page edit has cleared the flag. That edit already patched the
                        // grid, so this event only re-arms the flag and stops.
                        if (reloadOnImageChanged)
                            LoadThumbnails();
                        else
                        {
                            reloadOnImageChanged = true;
                            return;
                        }
                        // After a full reload, the editor's string-table-named integer property is
                        // read from the sender and becomes the selected thumbnail.
                        int num = (int)ReflectionHelper.GetPropertyValue(sender, StringTable.Get(1711468332));
                        SelectedThumbnail = num;
                    });
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467741), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        private void ImgEditComponent_PageDisplayed(object sender, int index)
        {
            int num = index;
            // The SelectedThumbnail setter ignores indices outside the collection, so a page
            // beyond the built thumbnails changes nothing.
            SelectedThumbnail = num;
        }

        private void ImgEditComponent_ImageLoaded(object sender)
        {
            try
            {
                ControlExtensions.UIThreadBeginInvoke(this, () =>
                {
                    int num = (int)ReflectionHelper.GetPropertyValue(sender, StringTable.Get(1711468332));
                    // After an append or insert that this control already showed, the flag is
                    // consumed and the full reload skipped; otherwise every thumbnail is rebuilt.
                    if (imageLoadedByThumbnails)
                        imageLoadedByThumbnails = false;
                    else LoadThumbnails();
                    SelectedThumbnail = num;
                });
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467313), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Clears all thumbnails when the editor closes its image. Close is run through
        /// UIThreadInvoke, not the Begin variant.
        /// </summary>
        private void ImgEditComponent_ImageClosed(object sender)
        {
            try
            {
                ControlExtensions.UIThreadInvoke(this, () =>
                {
                    Close();
                });
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467284), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }
        #endregion "Event Handling methods"
        #region "Implementation"
        /// <summary>
        /// Occurs every time the thumbnail is loaded.
        /// </summary>
        [Description("Occurs every time the thumbnail is loaded.")]
        [Category("ImgThumbnails")]
        public event ThumbnailLoadedHandler ThumbnailLoaded
        {
            // Adds without a lock by compare-and-swap: combine with the current list, swap only if
            // the field still holds that list, and retry if another thread changed it first.
            add
            {
                ThumbnailLoadedHandler ThumbnailLoadedHandler;
                ThumbnailLoadedHandler existingHandler = this.thumbnailLoaded;
                do
                {
                    ThumbnailLoadedHandler = existingHandler;
                    ThumbnailLoadedHandler newHandler = (ThumbnailLoadedHandler)Delegate.Combine(ThumbnailLoadedHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailLoaded, newHandler, ThumbnailLoadedHandler);
                }
                while (existingHandler != ThumbnailLoadedHandler);
            }
            // Removal uses the same retry loop, so concurrent subscribe and unsubscribe calls
            // cannot lose each other's changes.
            remove
            {
                ThumbnailLoadedHandler ThumbnailLoadedHandler;
                ThumbnailLoadedHandler existingHandler = this.thumbnailLoaded;
                do
                {
                    ThumbnailLoadedHandler = existingHandler;
                    ThumbnailLoadedHandler newHandler = (ThumbnailLoadedHandler)Delegate.Remove(ThumbnailLoadedHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailLoaded, newHandler, ThumbnailLoadedHandler);
                }
                while (existingHandler != ThumbnailLoadedHandler);
            }
        }

        /// <summary>
        /// Occurs every time the thumbnail is selected.
        /// </summary>
        [Description("Occurs every time the thumbnail is selected.")]
        [Category("ImgThumbnails")]
        public event ThumbnailSelectedHandler ThumbnailSelected
        {
            // Same compare-and-swap accessor. Raised by clicks, by SelectThumbnails and by the
            // selection setter, and raised with null when the selection is cleared.
            add
            {
                ThumbnailSelectedHandler ThumbnailSelectedHandler;
                ThumbnailSelectedHandler existingHandler = this.thumbnailSelected;
                do
                {
                    ThumbnailSelectedHandler = existingHandler;
                    ThumbnailSelectedHandler newHandler = (ThumbnailSelectedHandler)Delegate.Combine(ThumbnailSelectedHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailSelected, newHandler, ThumbnailSelectedHandler);
                }
                while (existingHandler != ThumbnailSelectedHandler);
            }
            remove
            {
                ThumbnailSelectedHandler ThumbnailSelectedHandler;
                ThumbnailSelectedHandler existingHandler = this.thumbnailSelected;
                do
                {
                    ThumbnailSelectedHandler = existingHandler;
                    ThumbnailSelectedHandler newHandler = (ThumbnailSelectedHandler)Delegate.Remove(ThumbnailSelectedHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailSelected, newHandler, ThumbnailSelectedHandler);
                }
                while (existingHandler != ThumbnailSelectedHandler);
            }
        }

        /// <summary>
        /// Occurs every time the thumbnail is double clicked.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the thumbnail is double clicked.")]
        public event ThumbnailDoubleClickHandler ThumbnailDoubleClick
        {
            // Same compare-and-swap accessor. Raised from Thumbnail_MouseDoubleClick.
            add
            {
                ThumbnailDoubleClickHandler ThumbnailDoubleClickHandler;
                ThumbnailDoubleClickHandler existingHandler = this.thumbnailDoubleClick;
                do
                {
                    ThumbnailDoubleClickHandler = existingHandler;
                    ThumbnailDoubleClickHandler newHandler = (ThumbnailDoubleClickHandler)Delegate.Combine(ThumbnailDoubleClickHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailDoubleClick, newHandler, ThumbnailDoubleClickHandler);
                }
                while (existingHandler != ThumbnailDoubleClickHandler);
            }
            remove
            {
                ThumbnailDoubleClickHandler ThumbnailDoubleClickHandler;
                ThumbnailDoubleClickHandler existingHandler = this.thumbnailDoubleClick;
                do
                {
                    ThumbnailDoubleClickHandler = existingHandler;
                    ThumbnailDoubleClickHandler newHandler = (ThumbnailDoubleClickHandler)Delegate.Remove(ThumbnailDoubleClickHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailDoubleClick, newHandler, ThumbnailDoubleClickHandler);
                }
                while (existingHandler != ThumbnailDoubleClickHandler);
            }
        }

        /// <summary>
        /// Occurs every time the mouse left button is pressed inside the thumbnail.
        /// </summary>
        [Description("Occurs every time the mouse left button is pressed inside the thumbnail.")]
        [Category("ImgThumbnails")]
        public event ThumbnailMouseLeftButtonDownHandler ThumbnailMouseLeftButtonDown
        {
            // Same compare-and-swap accessor. Raised from Thumbnail_MouseLeftButtonDown, before
            // any selection change.
            add
            {
                ThumbnailMouseLeftButtonDownHandler ThumbnailMouseLeftButtonDownHandler;
                ThumbnailMouseLeftButtonDownHandler existingHandler = this.thumbnailMouseLeftButtonDown;
                do
                {
                    ThumbnailMouseLeftButtonDownHandler = existingHandler;
                    ThumbnailMouseLeftButtonDownHandler newHandler = (ThumbnailMouseLeftButtonDownHandler)Delegate.Combine(ThumbnailMouseLeftButtonDownHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailMouseLeftButtonDown, newHandler, ThumbnailMouseLeftButtonDownHandler);
                }
                while (existingHandler != ThumbnailMouseLeftButtonDownHandler);
            }
            remove
            {
                ThumbnailMouseLeftButtonDownHandler ThumbnailMouseLeftButtonDownHandler;
                ThumbnailMouseLeftButtonDownHandler existingHandler = this.thumbnailMouseLeftButtonDown;
                do
                {
                    ThumbnailMouseLeftButtonDownHandler = existingHandler;
                    ThumbnailMouseLeftButtonDownHandler newHandler = (ThumbnailMouseLeftButtonDownHandler)Delegate.Remove(ThumbnailMouseLeftButtonDownHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailMouseLeftButtonDown, newHandler, ThumbnailMouseLeftButtonDownHandler);
                }
                while (existingHandler != ThumbnailMouseLeftButtonDownHandler);
            }
        }

        /// <summary>
        /// Occurs every time the mouse right button is pressed inside the thumbnail.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the mouse right button is pressed inside the thumbnail.")]
        public event ThumbnailMouseRightButtonDownHandler ThumbnailMouseRightButtonDown
        {
            // Same compare-and-swap accessor. Raised from Thumbnail_MouseRightButtonDown.
            add
            {
                ThumbnailMouseRightButtonDownHandler ThumbnailMouseRightButtonDownHandler;
                ThumbnailMouseRightButtonDownHandler existingHandler = this.thumbnailMouseRightButtonDown;
                do
                {
                    ThumbnailMouseRightButtonDownHandler = existingHandler;
                    ThumbnailMouseRightButtonDownHandler newHandler = (ThumbnailMouseRightButtonDownHandler)Delegate.Combine(ThumbnailMouseRightButtonDownHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailMouseRightButtonDown, newHandler, ThumbnailMouseRightButtonDownHandler);
                }
                while (existingHandler != ThumbnailMouseRightButtonDownHandler);
            }
            remove
            {
                ThumbnailMouseRightButtonDownHandler ThumbnailMouseRightButtonDownHandler;
                ThumbnailMouseRightButtonDownHandler existingHandler = this.thumbnailMouseRightButtonDown;
                do
                {
                    ThumbnailMouseRightButtonDownHandler = existingHandler;
                    ThumbnailMouseRightButtonDownHandler newHandler = (ThumbnailMouseRightButtonDownHandler)Delegate.Remove(ThumbnailMouseRightButtonDownHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailMouseRightButtonDown, newHandler, ThumbnailMouseRightButtonDownHandler);
                }
                while (existingHandler != ThumbnailMouseRightButtonDownHandler);
            }
        }

        /// <summary>
        /// Occurs every time the mouse enters inside the thumbnail control.
        /// </summary>
        [Description("Occurs every time the mouse enters inside the thumbnail control.")]
        [Category("ImgThumbnails")]
        public event ThumbnailMouseEnterHandler ThumbnailMouseEnter
        {
            // Same compare-and-swap accessor. Raised when the mouse enters a thumbnail.
            add
            {
                ThumbnailMouseEnterHandler ThumbnailMouseEnterHandler;
                ThumbnailMouseEnterHandler existingHandler = this.thumbnailMouseEnter;
                do
                {
                    ThumbnailMouseEnterHandler = existingHandler;
                    ThumbnailMouseEnterHandler newHandler = (ThumbnailMouseEnterHandler)Delegate.Combine(ThumbnailMouseEnterHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailMouseEnter, newHandler, ThumbnailMouseEnterHandler);
                }
                while (existingHandler != ThumbnailMouseEnterHandler);
            }
            remove
            {
                ThumbnailMouseEnterHandler ThumbnailMouseEnterHandler;
                ThumbnailMouseEnterHandler existingHandler = this.thumbnailMouseEnter;
                do
                {
                    ThumbnailMouseEnterHandler = existingHandler;
                    ThumbnailMouseEnterHandler newHandler = (ThumbnailMouseEnterHandler)Delegate.Remove(ThumbnailMouseEnterHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailMouseEnter, newHandler, ThumbnailMouseEnterHandler);
                }
                while (existingHandler != ThumbnailMouseEnterHandler);
            }
        }

        /// <summary>
        /// Occurs every time the mouse leaves the thumbnail control.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the mouse leaves the thumbnail control.")]
        public event ThumbnailMouseLeaveHandler ThumbnailMouseLeave
        {
            // Same compare-and-swap accessor. Raised when the mouse leaves a thumbnail.
            add
            {
                ThumbnailMouseLeaveHandler ThumbnailMouseLeaveHandler;
                ThumbnailMouseLeaveHandler existingHandler = this.thumbnailMouseLeave;
                do
                {
                    ThumbnailMouseLeaveHandler = existingHandler;
                    ThumbnailMouseLeaveHandler newHandler = (ThumbnailMouseLeaveHandler)Delegate.Combine(ThumbnailMouseLeaveHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailMouseLeave, newHandler, ThumbnailMouseLeaveHandler);
                }
                while (existingHandler != ThumbnailMouseLeaveHandler);
            }
            remove
            {
                ThumbnailMouseLeaveHandler ThumbnailMouseLeaveHandler;
                ThumbnailMouseLeaveHandler existingHandler = this.thumbnailMouseLeave;
                do
                {
                    ThumbnailMouseLeaveHandler = existingHandler;
                    ThumbnailMouseLeaveHandler newHandler = (ThumbnailMouseLeaveHandler)Delegate.Remove(ThumbnailMouseLeaveHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailMouseLeave, newHandler, ThumbnailMouseLeaveHandler);
                }
                while (existingHandler != ThumbnailMouseLeaveHandler);
            }
        }

        /// <summary>
        /// Invoked when an unhandled System.Windows.UIElement.MouseLeftButtonDown routed event is raised on this element. Implement this method to add class handling for this event. 
        /// </summary>
        [Description("Invoked when an unhandled System.Windows.UIElement.MouseLeftButtonDown routed event is raised on this element. Implement this method to add class handling for this event.")]
        [Category("ImgThumbnails")]
        public event MouseLeftButtonDownHandler MouseLeftButtonDown
        {
            // Shares its name with UIElement.MouseLeftButtonDown but has a different delegate
            // type. Code that sees the static type ImgThumbnails binds to this member.
            add
            {
                MouseLeftButtonDownHandler MouseLeftButtonDownHandler;
                MouseLeftButtonDownHandler existingHandler = this.mouseLeftButtonDown;
                do
                {
                    MouseLeftButtonDownHandler = existingHandler;
                    MouseLeftButtonDownHandler newHandler = (MouseLeftButtonDownHandler)Delegate.Combine(MouseLeftButtonDownHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.mouseLeftButtonDown, newHandler, MouseLeftButtonDownHandler);
                }
                while (existingHandler != MouseLeftButtonDownHandler);
            }
            remove
            {
                MouseLeftButtonDownHandler MouseLeftButtonDownHandler;
                MouseLeftButtonDownHandler existingHandler = this.mouseLeftButtonDown;
                do
                {
                    MouseLeftButtonDownHandler = existingHandler;
                    MouseLeftButtonDownHandler newHandler = (MouseLeftButtonDownHandler)Delegate.Remove(MouseLeftButtonDownHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.mouseLeftButtonDown, newHandler, MouseLeftButtonDownHandler);
                }
                while (existingHandler != MouseLeftButtonDownHandler);
            }
        }

        /// <summary>
        /// Occurs every time the thumbnail drag is started.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the thumbnail drag is started.")]
        public event ThumbnailDragStartedHandler ThumbnailDragStarted
        {
            // Same compare-and-swap accessor. Raised once per drag start outside directory mode.
            add
            {
                ThumbnailDragStartedHandler ThumbnailDragStartedHandler;
                ThumbnailDragStartedHandler existingHandler = this.thumbnailDragStarted;
                do
                {
                    ThumbnailDragStartedHandler = existingHandler;
                    ThumbnailDragStartedHandler newHandler = (ThumbnailDragStartedHandler)Delegate.Combine(ThumbnailDragStartedHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailDragStarted, newHandler, ThumbnailDragStartedHandler);
                }
                while (existingHandler != ThumbnailDragStartedHandler);
            }
            remove
            {
                ThumbnailDragStartedHandler ThumbnailDragStartedHandler;
                ThumbnailDragStartedHandler existingHandler = this.thumbnailDragStarted;
                do
                {
                    ThumbnailDragStartedHandler = existingHandler;
                    ThumbnailDragStartedHandler newHandler = (ThumbnailDragStartedHandler)Delegate.Remove(ThumbnailDragStartedHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailDragStarted, newHandler, ThumbnailDragStartedHandler);
                }
                while (existingHandler != ThumbnailDragStartedHandler);
            }
        }

        /// <summary>
        /// Occurs every time the thumbnail drag is finished.
        /// </summary>
        [Description("Occurs every time the thumbnail drag is finished.")]
        [Category("ImgThumbnails")]
        public event ThumbnailDragFinishedHandler ThumbnailDragFinished
        {
            // Same compare-and-swap accessor. Raised by the mouse button handler with the dragged
            // object and the drop target or null.
            add
            {
                ThumbnailDragFinishedHandler ThumbnailDragFinishedHandler;
                ThumbnailDragFinishedHandler existingHandler = this.thumbnailDragFinished;
                do
                {
                    ThumbnailDragFinishedHandler = existingHandler;
                    ThumbnailDragFinishedHandler newHandler = (ThumbnailDragFinishedHandler)Delegate.Combine(ThumbnailDragFinishedHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailDragFinished, newHandler, ThumbnailDragFinishedHandler);
                }
                while (existingHandler != ThumbnailDragFinishedHandler);
            }
            remove
            {
                ThumbnailDragFinishedHandler ThumbnailDragFinishedHandler;
                ThumbnailDragFinishedHandler existingHandler = this.thumbnailDragFinished;
                do
                {
                    ThumbnailDragFinishedHandler = existingHandler;
                    ThumbnailDragFinishedHandler newHandler = (ThumbnailDragFinishedHandler)Delegate.Remove(ThumbnailDragFinishedHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.thumbnailDragFinished, newHandler, ThumbnailDragFinishedHandler);
                }
                while (existingHandler != ThumbnailDragFinishedHandler);
            }
        }

        /// <summary>
        /// Occurs every time one error is raised.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time one error is raised.")]
        public event ErrorOccurredEventHandler ErrorOccurred
        {
            // Same compare-and-swap accessor. Catch blocks raise it with two string-table entries
            // as the control and method names, plus the exception message.
            add
            {
                ErrorOccurredEventHandler ErrorOccurredEventHandler;
                ErrorOccurredEventHandler existingHandler = this.errorOccurred;
                do
                {
                    ErrorOccurredEventHandler = existingHandler;
                    ErrorOccurredEventHandler newHandler = (ErrorOccurredEventHandler)Delegate.Combine(ErrorOccurredEventHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.errorOccurred, newHandler, ErrorOccurredEventHandler);
                }
                while (existingHandler != ErrorOccurredEventHandler);
            }
            remove
            {
                ErrorOccurredEventHandler ErrorOccurredEventHandler;
                ErrorOccurredEventHandler existingHandler = this.errorOccurred;
                do
                {
                    ErrorOccurredEventHandler = existingHandler;
                    ErrorOccurredEventHandler newHandler = (ErrorOccurredEventHandler)Delegate.Remove(ErrorOccurredEventHandler, value);
                    existingHandler = System.Threading.Interlocked.CompareExchange(ref this.errorOccurred, newHandler, ErrorOccurredEventHandler);
                }
                while (existingHandler != ErrorOccurredEventHandler);
            }
        }
        #endregion "Implementation"
        #region "Properties"

        /// <summary>
        /// Lets other code tell whether the current set came from files or byte arrays rather than
        /// from image pages.
        /// </summary>
        internal bool IsDirectoryThumbnailsLoad
        {
            get
            {
                return loadDirectory;
            }
        }

        /// <summary>
        /// Internal switch read by other code. In this control it decides whether a drag creates
        /// the ghost.
        /// </summary>
        internal bool LoadThumbnailsOnDemand
        {
            get
            {
                return loadThumbnailsOnDemand;
            }
        }

        /// <summary>
        /// Internal setter kept separate from the read-only property.
        /// </summary>
        internal void SetLoadThumbnailsOnDemand(bool value)
        {
            loadThumbnailsOnDemand = value;
        }

        /// <summary>
        /// True once a build has finished. ImgThumbnailsReload requires it.
        /// </summary>
        internal bool LoadThumbnailsEvents
        {
            get
            {
                return loadThumbnailsEvents;
            }
        }

        /// <summary>
        /// Internal setter for the build-complete flag.
        /// </summary>
        internal void SetLoadThumbnailsEvents(bool value)
        {
            loadThumbnailsEvents = value;
        }

        /// <summary>
        /// Gets the Image Manager object.
        /// </summary>
        [Category("ImgThumbnails")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(null)]
        [Description("Gets the Image Manager object.")]
        public ICImageManager ImageManager
        {
            // Either the manager created by this control or the one read from the editor
            // component, depending on ImgEditComponent.
            get
            {
                return imageManager;
            }
        }

        /// <summary>
        /// Gets or sets the image file path.
        /// </summary>
        [Category("ImgThumbnails")]
        [DefaultValue("")]
        [Description("Gets or sets the image file path.")]
        public string ImageFilePath
        {
            get
            {
                return imageFilePath;
            }
            // Only stored. The parameterless LoadThumbnails loads it when the manager has no pages
            // and the file exists.
            set
            {
                imageFilePath = value;
            }
        }

        /// <summary>
        /// Gets or sets the ImgEdit container component.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets or sets the ImgEdit container component.")]
        public Control ImgEditComponent
        {
            get
            {
                return imgEditComponent;
            }
            // A control of the wrong type is ignored silently. Assigning the same component keeps
            // the current manager, while any other change drops the old handlers and
            // reinitialises.
            set
            {
                bool bLoadImages = true;
                // The runtime type name must match a string-table entry exactly, so a subclass of
                // the editor is rejected.
                if (value != null && value.GetType().ToString() != StringTable.Get(1711467383)) return;
                if (imgEditComponent != null && value == null) ReflectionHelper.RemoveEventHandlers(imgEditComponent);
                // Reassigning the same component skips disposal. A different one has its handlers
                // removed before the switch.
                if (value != null && imgEditComponent != null)
                {
                    if (imgEditComponent.Equals(value)) bLoadImages = false;
                    else ReflectionHelper.RemoveEventHandlers(imgEditComponent);
                }
                imgEditComponent = value;
                // With bLoadImages true, InitializeObjects disposes the old manager and loader
                // before binding the new component's manager.
                InitializeObjects(bLoadImages);
            }
        }

        /// <summary>
        /// Gets or sets the displayed image thumbnails size.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets or sets the displayed image thumbnails size.")]
        public Size ThumbnailSize
        {
            get
            {
                return thumbnailSize;
            }
            // Only stored. The new size takes effect at the next build, and the loader receives it
            // on each dispatch.
            set
            {
                thumbnailSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the space between image thumbnails.
        /// </summary>
        [Description("Gets or sets the space between image thumbnails.")]
        [Category("ImgThumbnails")]
        public double SpaceBetweenThumbnails
        {
            get
            {
                return spaceBetweenThumbnails;
            }
            set
            {
                // Zero or negative spacing would collapse the layout, so such values leave the
                // setting unchanged.
                if (value > 0)
                {
                    spaceBetweenThumbnails = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the draw annotations on image thumbnail value.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets or sets the draw annotations on image thumbnail value.")]
        public bool DrawAnnotations
        {
            get
            {
                return drawAnnotations;
            }
            // Passed to the loader with every dispatched batch.
            set
            {
                drawAnnotations = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected index position of the selected image thumbnail.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets or sets the selected index position of the selected image thumbnail.")]
        [DefaultValue(0)]
        public int SelectedThumbnail
        {
            get
            {
                return currentThumbnailIndex;
            }
            // Accepts an index inside the collection, or -1 to clear when there is no editor. Any
            // other value is ignored, and exceptions are reported through ErrorOccurred.
            set
            {
                try
                {
                    if (thumbnailObjects != null && value > -1 && value < thumbnailObjects.Count)
                    {
                        // Setting the current index again does nothing, so it neither scrolls nor
                        // re-selects.
                        if (currentThumbnailIndex == value) return;
                        // The old current item is deselected before SetThumbnailSelection resets
                        // the selection to the new one.
                        if (currentThumbnailIndex > -1) thumbnailObjects[currentThumbnailIndex].Thumbnail.IsSelected = false;
                        currentThumbnailIndex = value;
                        // Not a click, so SetThumbnailSelection also scrolls the item into the
                        // top-left.
                        SetThumbnailSelection(value);
                    }
                    else if (value == -1 && thumbnailObjects != null && thumbnailObjects.Count > 0 && ImgEditComponent == null)
                    {
                        // Clearing through -1 notifies subscribers with a null object. With an
                        // editor attached, -1 is ignored.
                        UnselectThumbnails();
                        if (selectedThumbnails != null) selectedThumbnails.Clear();
                        currentThumbnailIndex = value;
                        if (thumbnailSelected != null) thumbnailSelected(this, null);
                    }
                }
                catch (Exception ex)
                {
                    if (errorOccurred != null)
                    {
                        errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467425), ex.Message);
                        SetLastError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the collection of the selected image thumbnails index positions.
        /// </summary>
        [Description("Gets the collection of the selected image thumbnails index positions.")]
        [Category("ImgThumbnails")]
        public List<int> SelectedThumbnails
        {
            // Returns the live list, not a copy. It is null before the first build or selection,
            // and each build replaces it.
            get
            {
                return selectedThumbnails;
            }
        }

        /// <summary>
        /// Gets or sets the image thumbnails default caption text.
        /// </summary>
        [Description("Gets or sets the image thumbnails default caption text.")]
        [DefaultValue("")]
        [Category("ImgThumbnails")]
        public string DefaultThumbnailCaption
        {
            get
            {
                return defaultThumbnailCaption;
            }
            // Used as the caption prefix at the next build; existing captions stay unchanged.
            set
            {
                defaultThumbnailCaption = value;
            }
        }

        /// <summary>
        /// Gets or sets the display of the caption numbers.
        /// </summary>
        [Category("ImgThumbnails")]
        [DefaultValue(true)]
        [Description("Gets or sets the display of the caption numbers.")]
        public bool ShowCaptionNumbers
        {
            get
            {
                return showCaptionNumbers;
            }
            // When false, captions are only the default caption and carry no number.
            set
            {
                showCaptionNumbers = value;
            }
        }

        /// <summary>
        /// Gets or sets the image thumbnails starting caption number.
        /// </summary>
        [DefaultValue(0)]
        [Description("Gets or sets the image thumbnails starting caption number.")]
        [Category("ImgThumbnails")]
        public int CaptionStartNumber
        {
            // Offset added to the zero-based index when captions are built.
            get { return captionStartNumber; }
            set { captionStartNumber = value; }
        }

        /// <summary>
        /// Gets the number of thumbnails of the loaded image.
        /// </summary>
        [DefaultValue(0)]
        [Category("ImgThumbnails"), Description("Gets the number of thumbnails of the loaded image.")]
        public int ThumbnailsCount
        {
            // Set by the builds and layouts from the collection size, and reset to 0 by
            // ClearThumbnails.
            get
            {
                return thumbnailsCount;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnails display layout orientation.
        /// </summary>
        [Category("ImgThumbnails")]
        [DefaultValue(DisplayLayout.Wrap)]
        [Description("Gets or sets the thumbnails display layout orientation.")]
        public DisplayLayout ThumbnailsOrientation
        {
            get
            {
                return displayLayout;
            }
            // Stored only. The next build or refresh chooses the layout routine from it; values
            // other than the three named ones fall back to LayoutPanel.
            set
            {
                displayLayout = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnails objects collection.
        /// </summary>
        [Category("ImgThumbnails")]
        [Browsable(false)]
        [Description("Gets or sets the thumbnails objects collection.")]
        public ThumbnailObjectCollection ImageThumbnailObjects
        {
            get
            {
                return thumbnailObjects;
            }
            set
            {
                thumbnailObjects = value;
            }
        }

        /// <summary>
        /// Gets or sets the directory browse filter.
        /// </summary>
        [DefaultValue("*.*")]
        [Category("ImgThumbnails")]
        [Description("Gets or sets the directory browse filter.")]
        public string DirectoryFilter
        {
            get
            {
                return directoryFilter;
            }
            // Parsed at the next directory load by SetFilters.
            set
            {
                directoryFilter = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of working threads.
        /// </summary>
        [DefaultValue(0)]
        [Category("ImgThumbnails")]
        [Description("Gets or sets the number of working threads.")]
        public int NumberWorkingThreads
        {
            get
            {
                return numberWorkingThreads;
            }
            // Negative becomes 0 and values above ProcessorCount are clamped. With 8 processors,
            // 12 gives 8 and -3 gives 0, which the loader later resolves to 8.
            set
            {
                if (value < 0 && System.Environment.ProcessorCount > 0) numberWorkingThreads = 0;
                else if (value < 0 && System.Environment.ProcessorCount <= 0)
                    numberWorkingThreads = 1;
                else if (System.Environment.ProcessorCount > 0 && value > System.Environment.ProcessorCount) numberWorkingThreads = System.Environment.ProcessorCount;
                else numberWorkingThreads = value;
            }
        }

        /// <summary>
        /// Gets or sets the load thumbnails on demand.
        /// </summary>
        [Category("ImgThumbnails")]
        [DefaultValue(true)]
        [Description("Gets or sets the load thumbnails on demand.")]
        public bool LoadOnDemand
        {
            // Stored only. It decides whether the timer stops after a directory dispatch and
            // whether busy indicators show.
            get { return loadOnDemand; }
            set { loadOnDemand = value; }
        }

        /// <summary>
        /// Gets or sets the load thumbnails on collection changed.
        /// </summary>
        [Category("ImgThumbnails")]
        [DefaultValue(false)]
        [Description("Gets or sets the load thumbnails on collection changed.")]
        public bool LoadOnCollectionChanged
        {
            // Checked in ImageManager_PageCollectionChanged.
            get { return loadOnCollectionChanged; }
            set { loadOnCollectionChanged = value; }
        }

        /// <summary>
        /// Gets or sets the maximum number of thumbnails columns or rows.
        /// </summary>
        [Category("ImgThumbnails")]
        [DefaultValue(0)]
        [Description("Gets or sets the maximum number of thumbnails columns or rows.")]
        public int ThumbnailsMaxRows
        {
            // Stored only. The next layout reads it, and the value 1 also hides the scroll bar
            // across the limited direction.
            get { return thumbnailsMaxRows; }
            set { thumbnailsMaxRows = value; }
        }

        /// <summary>
        /// Gets or sets the thumbnails selection border color.
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails selection border color.")]
        public Color ThumbnailSelectionBorderColor
        {
            get
            {
                return thumbnailSelectionBorderColor;
            }
            // Copied into a brush on each thumbnail at build time.
            set
            {
                thumbnailSelectionBorderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnails border color.
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails border color.")]
        public Color ThumbnailBorderColor
        {
            get
            {
                return thumbnailBorderColor;
            }
            set
            {
                thumbnailBorderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnails background color.
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails background color.")]
        public Color ThumbnailBackground
        {
            get
            {
                return thumbnailBackground;
            }
            set
            {
                thumbnailBackground = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnails selection thickness..
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails selection thickness..")]
        public Thickness ThumbnailSelectionThickness
        {
            get
            {
                return thumbnailSelectionThickness;
            }
            set
            {
                thumbnailSelectionThickness = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnails highlight color.
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails highlight color.")]
        public Color ThumbnailHighlightColor
        {
            get
            {
                return thumbnailHighlightColor;
            }
            set
            {
                thumbnailHighlightColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnails caption foreground.
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails caption foreground.")]
        public Color ThumbnailCaptionForeground
        {
            get
            {
                return thumbnailCaptionForeground;
            }
            set
            {
                thumbnailCaptionForeground = value;
            }
        }

        /// <summary>
        /// Gets or sets the drag start delay time.
        /// </summary>
        [DefaultValue(1000)]
        [Category("ImgThumbnails")]
        [Description("Gets or sets the drag start delay time.")]
        public int DragStartDelay
        {
            // Copied into each thumbnail at build time, so later changes affect only new builds.
            get { return dragStartDelay; }
            set { dragStartDelay = value; }
        }

        /// <summary>
        /// Gets the last error message.
        /// </summary>
        [DefaultValue(null)]
        [Category("ImgThumbnails Trace")]
        [Browsable(false)]
        [Description("Gets the last error message.")]
        public string LastError
        {
            // Read-only to callers. It is written by SetLastError.
            get { return lastError; }
        }

        private void SetLastError(string value)
        {
            lastError = value;
        }

        /// <summary>
        /// Gets or sets the trace log output type.
        /// </summary>
        [Category("ImgThumbnails Trace")]
        [DefaultValue(ICTraceOutputType.None)]
        [Description("Gets or sets the trace log output type.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ICTraceOutputType ErrorTraceOutputType
        {
            get { return traceOutputType; }
            // Forwarded to the current manager right away and reapplied whenever InitializeObjects
            // binds a manager.
            set
            {
                traceOutputType = value;
                if (imageManager != null)
                    imageManager.ErrorTraceOutputType = traceOutputType;
            }
        }

        /// <summary>
        /// Gets the error log file path.
        /// </summary>
        [Category("ImgThumbnails Trace")]
        [DefaultValue(null)]
        [Description("Gets the error log file path.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ErrorFilePath
        {
            get { return errorFilePath; }
            // Forwarded like the trace type, now and at every manager initialisation.
            set
            {
                errorFilePath = value;
                if (imageManager != null)
                    imageManager.ErrorFilePath = errorFilePath;
            }
        }

        /// <summary>
        /// Gets the developer machine key code.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets the developer machine key code.")]
        public string Registration
        {
            // Backed by the dependency property, so the value can be bound.
            get { return (string)this.GetValue(RegistrationProperty); }
            set { this.SetValue(RegistrationProperty, value); }
        }
        #endregion "Properties"
        #region "Methods"
        /// <summary>
        /// Initializes the image manager and the thumbnails loader.
        /// </summary>
        /// <param name="disposeCtx">Whether or not to dispose the existing image manager and thumbnails loader first.</param>
        private void InitializeObjects(bool disposeCtx)
        {
            // Binds a manager, creating one only when there is no editor and none exists, then
            // subscribes to its events and ensures a loader. Failures are reported and leave the
            // control without a manager.
            try
            {
                // In design mode no manager or loader is created.
                if (ForDesign) return;
                // Unsubscribes from the old manager and disposes both it and the loader, so they
                // are rebuilt below.
                if (disposeCtx)
                {
                    if (imageManager != null)
                    {
                        imageManager.PageChanged -= new ICImageManager.PageChangedDelegate(ImageManager_PageChanged);
                        imageManager.ImageManagerCreated -= new ICImageManager.ImageManagerCreatedEventHandler(ImageManager_ImageManagerCreated);
                        imageManager.DeletedPageFinished -= new ICImageManager.DeletedPageFinishedDelegate(ImageManager_DeletedPageFinished);
                        imageManager.InsertedPage -= new ICImageManager.InsertedPageDelegate(ImageManager_InsertedPage);
                        imageManager.InsertedPageFinished -= new ICImageManager.InsertedPageFinishedDelegate(ImageManager_InsertedPageFinished);
                        imageManager.AppendedPage -= new ICImageManager.AppendedPageDelegate(ImageManager_AppendedPage);
                        imageManager.AppendedPageFinished -= new ICImageManager.AppendedPageFinishedDelegate(ImageManager_AppendedPageFinished);
                        imageManager.MovedPageFinished -= new ICImageManager.MovedPageFinishedDelegate(ImageManager_MovedPageFinished);
                        imageManager.PageCollectionChanged -= new ICImageManager.PageCollectionChangedDelegate(ImageManager_PageCollectionChanged);
                        imageManager.ImageDisposing -= new ICImageManager.ImageDisposingDelegate(ImageManager_ImageDisposing);
                        imageManager.Dispose();
                        imageManager = null;
                    }
                    if (imageThumbnails != null)
                    {
                        imageThumbnails.ThumbnailLoaded -= new ICImageThumbnails.ThumbnailLoadedDelegate(ImageThumbnails_ThumbnailLoaded);
                        imageThumbnails.ThumbnailsLoadFinished -= new ICImageThumbnails.ThumbnailsLoadFinishedDelegate(ImageThumbnails_ThumbnailsLoadFinished);
                        imageThumbnails.Dispose();
                        imageThumbnails = null;
                    }
                }
                if (imgEditComponent == null)
                {
                    if (imageManager == null)
                    {
                        try
                        {
                            // The license key and a product string from the string table go to the
                            // manager. On failure the error is reported and the method returns
                            // before wiring anything.
                            imageManager = new ICImageManager(this, licence.LicenseKey, StringTable.Get(1711468404), ForDesign);
                        }
                        catch (Exception ex)
                        {
                            SetLastError(ex.Message);
                            if (errorOccurred != null)
                            {
                                errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467401), LastError);
                            }
                            return;
                        }
                    }
                }
                else
                {
                    // The editor's manager is read through a string-table-named property. Its
                    // reflection handlers are reset, and four events are reattached by name to
                    // this control.
                    imageManager = ReflectionHelper.GetPropertyValue(imgEditComponent, StringTable.Get(1711467411)) as ICImageManager;
                    ReflectionHelper.RemoveEventHandlers(imgEditComponent);
                    ReflectionHelper.AddEventHandler(imgEditComponent, StringTable.Get(1711467494), this, StringTable.Get(1711467466));
                    ReflectionHelper.AddEventHandler(imgEditComponent, StringTable.Get(1711467055), this, StringTable.Get(1711467741));
                    ReflectionHelper.AddEventHandler(imgEditComponent, StringTable.Get(1711467058), this, StringTable.Get(1711467313));
                    ReflectionHelper.AddEventHandler(imgEditComponent, StringTable.Get(1711467012), this, StringTable.Get(1711467284));
                }
                // A component that exposes no manager leaves the control unbound.
                if (imageManager == null) return;
                imageManager.ErrorFilePath = ErrorFilePath;
                imageManager.ErrorTraceOutputType = ErrorTraceOutputType;
                imageManager.ImageLoadOptions = ICImageLoadPageOptions.OnlyImagePage;
                // Each subscription is removed before it is added, so repeated initialisation
                // never leaves duplicate handlers that would fire twice.
                imageManager.PageChanged -= new ICImageManager.PageChangedDelegate(ImageManager_PageChanged);
                imageManager.PageChanged += new ICImageManager.PageChangedDelegate(ImageManager_PageChanged);
                imageManager.ImageManagerCreated -= new ICImageManager.ImageManagerCreatedEventHandler(ImageManager_ImageManagerCreated);
                imageManager.ImageManagerCreated += new ICImageManager.ImageManagerCreatedEventHandler(ImageManager_ImageManagerCreated);
                imageManager.DeletedPageFinished -= new ICImageManager.DeletedPageFinishedDelegate(ImageManager_DeletedPageFinished);
                imageManager.InsertedPageFinished -= new ICImageManager.InsertedPageFinishedDelegate(ImageManager_InsertedPageFinished);
                imageManager.AppendedPageFinished -= new ICImageManager.AppendedPageFinishedDelegate(ImageManager_AppendedPageFinished);
                imageManager.InsertedPage -= new ICImageManager.InsertedPageDelegate(ImageManager_InsertedPage);
                imageManager.AppendedPage -= new ICImageManager.AppendedPageDelegate(ImageManager_AppendedPage);
                imageManager.MovedPageFinished -= new ICImageManager.MovedPageFinishedDelegate(ImageManager_MovedPageFinished);
                imageManager.PageCollectionChanged -= new ICImageManager.PageCollectionChangedDelegate(ImageManager_PageCollectionChanged);
                imageManager.DeletedPageFinished += new ICImageManager.DeletedPageFinishedDelegate(ImageManager_DeletedPageFinished);
                imageManager.InsertedPageFinished += new ICImageManager.InsertedPageFinishedDelegate(ImageManager_InsertedPageFinished);
                imageManager.AppendedPageFinished += new ICImageManager.AppendedPageFinishedDelegate(ImageManager_AppendedPageFinished);
                imageManager.InsertedPage += new ICImageManager.InsertedPageDelegate(ImageManager_InsertedPage);
                imageManager.AppendedPage += new ICImageManager.AppendedPageDelegate(ImageManager_AppendedPage);
                imageManager.MovedPageFinished += new ICImageManager.MovedPageFinishedDelegate(ImageManager_MovedPageFinished);
                imageManager.PageCollectionChanged += new ICImageManager.PageCollectionChangedDelegate(ImageManager_PageCollectionChanged);
                imageManager.ImageDisposing -= new ICImageManager.ImageDisposingDelegate(ImageManager_ImageDisposing);
                imageManager.ImageDisposing += new ICImageManager.ImageDisposingDelegate(ImageManager_ImageDisposing);
                // Creates the loader only when none exists, wires its two callbacks, and hands it
                // to the manager.
                if (imageThumbnails == null)
                {
                    imageThumbnails = new ICImageThumbnails(imageManager, StringTable.Get(1711468404));
                    imageThumbnails.ThumbnailLoaded += new ICImageThumbnails.ThumbnailLoadedDelegate(ImageThumbnails_ThumbnailLoaded);
                    imageThumbnails.ThumbnailsLoadFinished += new ICImageThumbnails.ThumbnailsLoadFinishedDelegate(ImageThumbnails_ThumbnailsLoadFinished);
                    imageManager.ImageThumbnails = imageThumbnails;
                }
                // Zero threads is resolved to one per processor, or to 1 when the processor count
                // is not positive.
                if (numberWorkingThreads == 0 && System.Environment.ProcessorCount > 0)
                {
                    numberWorkingThreads = System.Environment.ProcessorCount;
                }
                else if (numberWorkingThreads == 0 && System.Environment.ProcessorCount <= 0)
                {
                    numberWorkingThreads = 1;
                }
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467401), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Creates the timer that loads the displayed thumbnails.
        /// </summary>
        private void InitializeTimer()
        {
            // Creates the timer only once, so calling this again is harmless.
            if (timer == null)
            {
                timer = new DispatcherTimer();
                timer.Tick += new EventHandler(Timer_Tick);
                // The TimeSpan(long) constructor counts 100-nanosecond ticks, so 500 is 50
                // microseconds and the timer fires about as often as the dispatcher services it.
                timer.Interval = new TimeSpan(500);
            }
        }

        /// <summary>
        /// Creates the thumbnails of the pages of the loaded image.
        /// </summary>
        private void InitializeThumbnails()
        {
            // Builds one hidden Thumbnail per page of the manager's image, lays them out, scrolls
            // to the top and starts loading the visible ones. Errors are reported through
            // ErrorOccurred.
            try
            {
                // Both gates stay closed while controls are rebuilt, so no timer tick dispatches a
                // half-built set.
                loadThumbnailsEvents = canLoadThumbnails = false;
                double left = spaceBetweenThumbnails;
                double top = spaceBetweenThumbnails;
                selectedThumbnails = new List<int>();
                if (visiblePages == null) visiblePages = new List<int>();
                visiblePages.Clear();
                // Old objects, file entries and grid children are cleared first, so position i is
                // free for page i.
                thumbnailObjects.Clear();
                fileCollection.Clear();
                ClearThumbnails();
                isTrialMessageDisplayed = false;
                ctlGrid.Children.Clear();
                // The page count is read once here; the loop below reads it again on each pass.
                thumbnailsCount = imageManager.ICImage.ImagePagesCount;
                // BeginInit and EndInit bracket the mass insertion into the grid.
                ctlGrid.BeginInit();
                for (int i = 0; i < imageManager.ICImage.ImagePagesCount; i++)
                {
                    Thumbnail ctlImgTh = new Thumbnail();
                    // Every thumbnail starts hidden. GetCurrentlyDisplayedThumbnails shows only
                    // those in the viewport.
                    ctlImgTh.Visibility = Visibility.Hidden;
                    ctlImgTh.HorizontalAlignment = HorizontalAlignment.Left;
                    ctlImgTh.VerticalAlignment = VerticalAlignment.Top;
                    ctlImgTh.Width = thumbnailSize.Width;
                    ctlImgTh.Height = thumbnailSize.Height;
                    ctlImgTh.HighLightColorBrush = new System.Windows.Media.SolidColorBrush(thumbnailHighlightColor);
                    ctlImgTh.BorderBrush = new System.Windows.Media.SolidColorBrush(thumbnailBorderColor);
                    ctlImgTh.BackColor = new System.Windows.Media.SolidColorBrush(thumbnailBackground);
                    ctlImgTh.SelectionThickness = thumbnailSelectionThickness;
                    ctlImgTh.BorderColor = new System.Windows.Media.SolidColorBrush(thumbnailBorderColor);
                    ctlImgTh.SelectionBorderColor = new System.Windows.Media.SolidColorBrush(thumbnailSelectionBorderColor);
                    ctlImgTh.CaptionForeground = new System.Windows.Media.SolidColorBrush(thumbnailCaptionForeground);
                    // Provisional position in a single row or column. The layout call after the
                    // loop overwrites it.
                    ctlImgTh.Margin = new Thickness(left, top, 0, 0);
                    ctlImgTh.ThumbnailIndex = i;
                    ctlImgTh.DragStartDelay = dragStartDelay;
                    ThumbnailObject cls = new ThumbnailObject(ctlImgTh, new System.Windows.Point(left, top));
                    // For example, with start 1, caption "Page " and numbers shown, page 0 gets
                    // "Page 1".
                    string indxNum = (captionStartNumber + i).ToString();
                    if (!showCaptionNumbers) indxNum = string.Empty;
                    cls.ThumbnailCaption = defaultThumbnailCaption + indxNum;
                    // AddSilently is used here, so ThumbnailObjectAdded does not run for items of
                    // a build.
                    thumbnailObjects.AddSilently(cls);
                    thumbnailObjects[i].Thumbnail.RealThumbnail = cls;
                    // Every routed thumbnail event is wired here, and ClearThumbnails removes the
                    // same set.
                    thumbnailObjects[i].Thumbnail.ThumbnailClick += new Thumbnail.ThumbnailClickHandler(Thumbnail_Click);
                    thumbnailObjects[i].Thumbnail.ThumbnailSelectionClick += new Thumbnail.ThumbnailSelectionClickHandler(Thumbnail_SelectionClick);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseDoubleClick += new Thumbnail.ThumbnailMouseDoubleClickHandler(Thumbnail_MouseDoubleClick);
                    thumbnailObjects[i].Thumbnail.ThumbnailDragStarted += new Thumbnail.ThumbnailDragStartedHandler(Thumbnail_DragStarted);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseLeftButtonDown += new Thumbnail.ThumbnailMouseLeftButtonDownHandler(Thumbnail_MouseLeftButtonDown);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseRightButtonDown += new Thumbnail.ThumbnailMouseRightButtonDownHandler(Thumbnail_MouseRightButtonDown);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseEnter += new Thumbnail.ThumbnailMouseEnterHandler(Thumbnail_MouseEnter);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseLeave += new Thumbnail.ThumbnailMouseLeaveHandler(Thumbnail_MouseLeave);
                    ctlGrid.Children.Add(ctlImgTh);
                    // The template is applied at once, so the thumbnail's parts exist before the
                    // loader fills it.
                    ctlImgTh.ApplyTemplate();
                    if (displayLayout == DisplayLayout.Horizontal)
                    {
                        left += thumbnailSize.Width + spaceBetweenThumbnails;
                    }
                    else
                    {
                        top += thumbnailSize.Height + spaceBetweenThumbnails;
                    }
                }
                ctlGrid.EndInit();
                // Computes the final positions for the chosen orientation. Panel picks a direction
                // from the control's shape.
                switch (displayLayout)
                {
                    case DisplayLayout.Vertical:
                        LayoutVertically();
                        break;

                    case DisplayLayout.Wrap:
                        LayoutWrap();
                        break;

                    case DisplayLayout.Horizontal:
                        LayoutHorizontally();
                        break;

                    default:
                        LayoutPanel();
                        break;
                }
                // Both gates reopen only after layout, so the first visibility pass can dispatch.
                loadThumbnailsEvents = canLoadThumbnails = true;
                if (dragControl != null) dragControl.Dispose();
                // The overlay is added after every thumbnail, so the drag ghost draws on top.
                if (controlsContainer != null) ctlGrid.Children.Add(controlsContainer);
                // A new set always starts scrolled to the top-left.
                ctlScrollViewer.ScrollToVerticalOffset(0.0);
                ctlScrollViewer.ScrollToHorizontalOffset(0.0);
                // Marks the visible thumbnails and starts the timer that loads them.
                GetCurrentlyDisplayedThumbnails();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467030), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Creates the thumbnails of the supported files of the current directory.
        /// </summary>
        private void InitializeDirectoryThumbnails()
        {
            try
            {
                // Lists the supported files of the directory that pass the filters, wraps each in
                // a ThumbnailObject and builds them.
                DirectoryInfo di = new DirectoryInfo(directoryPath);
                List<string> tmpFile = GetFilePaths(di);
                List<ThumbnailObject> tmpThumbnails = new List<ThumbnailObject>();
                foreach (string str in tmpFile)
                {
                    ThumbnailObject thOb = new ThumbnailObject(str);
                    tmpThumbnails.Add(thOb);
                }
                LoadImageThumbnails(tmpThumbnails);
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467030), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Creates the thumbnails of the given thumbnail objects.
        /// </summary>
        private void LoadImageThumbnails(List<ThumbnailObject> tmpThumbnails)
        {
            // Records that BeginInit ran without a matching EndInit, so the finally block can
            // close the bracket if the loop throws.
            bool gridInitPending = false;
            try
            {
                // Builds one hidden Thumbnail per supplied object, in the order given, with the
                // same steps as the page build.
                loadThumbnailsEvents = canLoadThumbnails = false;
                double left = spaceBetweenThumbnails;
                double top = spaceBetweenThumbnails;
                selectedThumbnails = new List<int>();
                if (visiblePages == null) visiblePages = new List<int>();
                visiblePages.Clear();
                thumbnailObjects.Clear();
                fileCollection.Clear();
                ClearThumbnails();
                isTrialMessageDisplayed = false;
                ctlGrid.Children.Clear();
                thumbnailsCount = tmpThumbnails.Count;
                ctlGrid.BeginInit();
                gridInitPending = true;
                for (int i = 0; i < thumbnailsCount; i++)
                {
                    Thumbnail ctlImgTh = new Thumbnail();
                    ctlImgTh.Visibility = Visibility.Hidden;
                    ctlImgTh.HorizontalAlignment = HorizontalAlignment.Left;
                    ctlImgTh.VerticalAlignment = VerticalAlignment.Top;
                    ctlImgTh.Width = thumbnailSize.Width;
                    ctlImgTh.Height = thumbnailSize.Height;
                    ctlImgTh.HighLightColorBrush = new System.Windows.Media.SolidColorBrush(thumbnailHighlightColor);
                    ctlImgTh.BorderBrush = new System.Windows.Media.SolidColorBrush(thumbnailBorderColor);
                    ctlImgTh.BackColor = new System.Windows.Media.SolidColorBrush(thumbnailBackground);
                    ctlImgTh.SelectionThickness = thumbnailSelectionThickness;
                    ctlImgTh.BorderColor = new System.Windows.Media.SolidColorBrush(thumbnailBorderColor);
                    ctlImgTh.SelectionBorderColor = new System.Windows.Media.SolidColorBrush(thumbnailSelectionBorderColor);
                    ctlImgTh.CaptionForeground = new System.Windows.Media.SolidColorBrush(thumbnailCaptionForeground);
                    // The file path and source are copied into the control so the loader can read
                    // the item directly.
                    ctlImgTh.ThumbnailFilePath = tmpThumbnails[i].ThumbnailFilePath;
                    ctlImgTh.ThumbnailFileSource = tmpThumbnails[i].ThumbnailFileSource;
                    ctlImgTh.Margin = new Thickness(left, top, 0, 0);
                    ctlImgTh.ThumbnailIndex = i;
                    ctlImgTh.DragStartDelay = dragStartDelay;
                    // The caller's object is reused and gets the new control and its provisional
                    // location.
                    ThumbnailObject cls = tmpThumbnails[i];
                    cls.Thumbnail = ctlImgTh;
                    cls.ThumbnailLocation = new System.Windows.Point(left, top);
                    string indxNum = (captionStartNumber + i).ToString();
                    if (!showCaptionNumbers) indxNum = string.Empty;
                    cls.ThumbnailCaption = defaultThumbnailCaption + indxNum;
                    thumbnailObjects.AddSilently(cls);
                    thumbnailObjects[i].Thumbnail.RealThumbnail = cls;
                    thumbnailObjects[i].Thumbnail.ThumbnailClick += new Thumbnail.ThumbnailClickHandler(Thumbnail_Click);
                    thumbnailObjects[i].Thumbnail.ThumbnailSelectionClick += new Thumbnail.ThumbnailSelectionClickHandler(Thumbnail_SelectionClick);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseDoubleClick += new Thumbnail.ThumbnailMouseDoubleClickHandler(Thumbnail_MouseDoubleClick);
                    thumbnailObjects[i].Thumbnail.ThumbnailDragStarted += new Thumbnail.ThumbnailDragStartedHandler(Thumbnail_DragStarted);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseLeftButtonDown += new Thumbnail.ThumbnailMouseLeftButtonDownHandler(Thumbnail_MouseLeftButtonDown);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseRightButtonDown += new Thumbnail.ThumbnailMouseRightButtonDownHandler(Thumbnail_MouseRightButtonDown);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseEnter += new Thumbnail.ThumbnailMouseEnterHandler(Thumbnail_MouseEnter);
                    thumbnailObjects[i].Thumbnail.ThumbnailMouseLeave += new Thumbnail.ThumbnailMouseLeaveHandler(Thumbnail_MouseLeave);
                    ctlGrid.Children.Add(ctlImgTh);
                    // The file entry carries the object's Id, so ThumbnailObjectRemoved can find
                    // it later by identity.
                    fileCollection.Add(new ThumbnailItem() { UID = cls.Id, FilePath = cls.ThumbnailFilePath, FileSource = cls.ThumbnailFileSource });
                    ctlImgTh.ApplyTemplate();
                    if (displayLayout == DisplayLayout.Horizontal)
                    {
                        left += thumbnailSize.Width + spaceBetweenThumbnails;
                    }
                    else
                    {
                        top += thumbnailSize.Height + spaceBetweenThumbnails;
                    }
                }
                ctlGrid.EndInit();
                // The flag is cleared right after EndInit, so the finally block does not call it a
                // second time.
                gridInitPending = false;
                switch (displayLayout)
                {
                    case DisplayLayout.Vertical:
                        LayoutVertically();
                        break;

                    case DisplayLayout.Wrap:
                        LayoutWrap();
                        break;

                    case DisplayLayout.Horizontal:
                        LayoutHorizontally();
                        break;

                    default:
                        LayoutPanel();
                        break;
                }
                if (dragControl != null) dragControl.Dispose();
                if (controlsContainer != null) ctlGrid.Children.Add(controlsContainer);
                // The gates reopen after layout and overlay placement, so the visibility pass
                // below may dispatch.
                loadThumbnailsEvents = canLoadThumbnails = true;
                ctlScrollViewer.ScrollToVerticalOffset(0.0);
                ctlScrollViewer.ScrollToHorizontalOffset(0.0);
                GetCurrentlyDisplayedThumbnails();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467120), ex.Message);
                    SetLastError(ex.Message);
                }
            }
            finally
            {
                // Balances BeginInit when an exception interrupted the loop.
                if (ctlGrid != null && gridInitPending) ctlGrid.EndInit();
            }
        }

        /// <summary>
        /// Removes all thumbnails and resets the selection state.
        /// </summary>
        private void ClearThumbnails()
        {
            // Disposes the loader but keeps the reference, and removes every thumbnail with its
            // event wiring. It then resets collections, grid size, selection and counters, and may
            // show the trial panel.
            if (imageThumbnails != null)
            {
                imageThumbnails.Dispose();
            }
            if (thumbnailObjects != null)
            {
                // The same eight handlers wired at build are removed, so disposed thumbnails no
                // longer call back.
                foreach (ThumbnailObject th in thumbnailObjects)
                {
                    th.Thumbnail.ThumbnailClick -= new Thumbnail.ThumbnailClickHandler(Thumbnail_Click);
                    th.Thumbnail.ThumbnailSelectionClick -= new Thumbnail.ThumbnailSelectionClickHandler(Thumbnail_SelectionClick);
                    th.Thumbnail.ThumbnailMouseDoubleClick -= new Thumbnail.ThumbnailMouseDoubleClickHandler(Thumbnail_MouseDoubleClick);
                    th.Thumbnail.ThumbnailDragStarted -= new Thumbnail.ThumbnailDragStartedHandler(Thumbnail_DragStarted);
                    th.Thumbnail.ThumbnailMouseLeftButtonDown -= new Thumbnail.ThumbnailMouseLeftButtonDownHandler(Thumbnail_MouseLeftButtonDown);
                    th.Thumbnail.ThumbnailMouseRightButtonDown -= new Thumbnail.ThumbnailMouseRightButtonDownHandler(Thumbnail_MouseRightButtonDown);
                    th.Thumbnail.ThumbnailMouseEnter -= new Thumbnail.ThumbnailMouseEnterHandler(Thumbnail_MouseEnter);
                    th.Thumbnail.ThumbnailMouseLeave -= new Thumbnail.ThumbnailMouseLeaveHandler(Thumbnail_MouseLeave);
                    th.Thumbnail.Dispose();
                    th.Thumbnail = null;
                }
                // The overlay is emptied and the grid children cleared inside an init bracket.
                if (controlsContainer != null) controlsContainer.Children.Clear();
                if (ctlGrid != null)
                {
                    ctlGrid.BeginInit();
                    ctlGrid.Children.Clear();
                    ctlGrid.EndInit();
                }
            }
            // The collection is cleared after its items have been disposed.
            if (thumbnailObjects != null)
                thumbnailObjects.Clear();
            if (fileCollection != null)
            {
                fileCollection.Clear();
            }
            if (visiblePages != null)
            {
                visiblePages.Clear();
            }
            if (ctlGrid != null)
            {
                // NaN width and height return the grid to automatic sizing and stretch alignment
                // until the next layout pins it to the top-left.
                ctlGrid.Width = double.NaN;
                ctlGrid.Height = double.NaN;
                ctlGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
                ctlGrid.VerticalAlignment = VerticalAlignment.Stretch;
            }
            // Without a license for the product named in the string table, the grid is replaced by
            // the trial panel.
            if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains(StringTable.Get(1711468404))) DisplayTrialInformation();
            // After a clear there is no current item, no count and no selection, and lastThumbnail
            // returns to 0.
            currentThumbnailIndex = -1;
            thumbnailsCount = 0;
            if (selectedThumbnails != null)
                selectedThumbnails.Clear();
            lastThumbnail = 0;
        }

        /// <summary>
        /// Unselects all thumbnails.
        /// </summary>
        private void UnselectThumbnails()
        {
            // Only the visual flag is reset; callers clear selectedThumbnails themselves.
            foreach (ThumbnailObject th in thumbnailObjects)
            {
                th.Thumbnail.IsSelected = false;
            }
        }

        /// <summary>
        /// Makes index the only selection and scrolls to it unless a click caused the selection.
        /// Out-of-range indices are ignored.
        /// </summary>
        private void SetThumbnailSelection(int index)
        {
            if (index >= 0 && thumbnailObjects != null && thumbnailObjects.Count > index)
            {
                if (selectedThumbnails == null) selectedThumbnails = new List<int>();
                selectedThumbnails.Clear();
                UnselectThumbnails();
                thumbnailObjects[index].Thumbnail.IsSelected = true;
                // After the Clear above, index is always added, so the list ends with exactly one
                // entry.
                if (!selectedThumbnails.Contains(index)) selectedThumbnails.Add(index);
                // Scrolls so the item's top-left sits one spacing from the viewport edge. An item
                // at (250, 170) with spacing 20 gives offsets 230 and 150.
                if (!isClickSelection)
                {
                    ctlScrollViewer.ScrollToVerticalOffset(thumbnailObjects[index].ThumbnailLocation.Y - spaceBetweenThumbnails);
                    ctlScrollViewer.ScrollToHorizontalOffset(thumbnailObjects[index].ThumbnailLocation.X - spaceBetweenThumbnails);
                }
            }
        }

        /// <summary>
        /// Lays the thumbnails out horizontally or vertically, depending on the control's shape.
        /// </summary>
        private void LayoutPanel()
        {
            try
            {
                // A control wider than it is tall gets rows; otherwise, including a square
                // control, it gets columns.
                if (this.ActualWidth > this.ActualHeight)
                    LayoutHorizontally();
                else
                    LayoutVertically();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467198), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Lays the thumbnails out in columns, from top to bottom.
        /// </summary>
        private void LayoutVertically()
        {
            try
            {
                // Lays the thumbnails out in columns that fill down and then move right. The fill
                // depth depends on the viewport height and the item count.
                ctlScrollViewer.UpdateLayout();
                // UpdateLayout above runs first, so the viewport sizes read below are current.
                ctlScrollViewer.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                ctlScrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                int colCount = 1;
                int rowCount = 1;
                // Width of one column slot, truncated to an integer.
                double controlWidth = (int)(thumbnailSize.Width + spaceBetweenThumbnails);
                var imgWidth = thumbnailSize.Width + spaceBetweenThumbnails;
                var imgHeight = thumbnailSize.Height + spaceBetweenThumbnails;
                var svHeight = ctlScrollViewer.ViewportHeight - spaceBetweenThumbnails;
                var svWidth = ctlScrollViewer.ViewportWidth - spaceBetweenThumbnails;
                thumbnailsCount = thumbnailObjects == null ? 0 : thumbnailObjects.Count;
                if (thumbnailObjects != null)
                {
                    if (thumbnailObjects.Count > 0)
                    {
                        ctlGrid.BeginInit();
                        // At least one column. A 500 pixel viewport with spacing 20 and width 100
                        // gives ceil(480 / 120) = 4.
                        colCount = (int)(svWidth <= controlWidth ? 1 : System.Math.Ceiling(svWidth / controlWidth));
                        // Rows that fit vertically. A 400 pixel viewport with height 150 gives
                        // ceil(380 / 170) = 3.
                        rowCount = (int)System.Math.Ceiling(svHeight / imgHeight);
                        // A positive ThumbnailsMaxRows caps the column count in this layout.
                        if (ThumbnailsMaxRows > 0 && colCount > ThumbnailsMaxRows) colCount = ThumbnailsMaxRows;
                        if (ThumbnailsMaxRows == 1)
                            ctlScrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
                        // The overflow beyond one viewport, in extra rows per column. With 4
                        // columns, 3 rows and 20 items, ceil((20 - 12) / 4) = 2.
                        decimal list = System.Math.Ceiling((decimal)((colCount * rowCount - thumbnailObjects.Count) * -1) / (decimal)colCount);
                        // Column depth is the overflow rows plus the viewport rows, so 2 + 3 = 5
                        // in that example.
                        int maximumHeight = (int)System.Math.Ceiling((decimal)((colCount * rowCount - thumbnailObjects.Count) * -1) / (decimal)colCount) + rowCount;
                        // The overflow is negative only when at least one whole column's worth of
                        // slots is empty. The depth from the previous layout is then reused.
                        if (list < 0) maximumHeight = lastThumbnail;
                        lastThumbnail = maximumHeight;
                        int iRlayout = 0;
                        int iMax = 0;
                        int iMin = 0;
                        double left = SpaceBetweenThumbnails / 2;
                        double top = SpaceBetweenThumbnails / 2;
                        for (int index = 0; index < thumbnailObjects.Count; index++)
                        {
                            // Positions are truncated to integers before each thumbnail moves.
                            thumbnailObjects[iRlayout].ThumbnailLocation = new System.Windows.Point((int)left, (int)top);
                            thumbnailObjects[iRlayout].PositionThumbnail();
                            // Rows are spaced by the height plus half a spacing, which gives 160
                            // pixels for a height of 150 and spacing 20.
                            top = top + thumbnailSize.Height + spaceBetweenThumbnails / 2;
                            if (iMax == 0) iMin++;
                            iMax++;
                            // A new column starts after more than max(depth / columns, rows - 1)
                            // items. With depth 5 and 4 columns that is max(1, 2), so three items
                            // per column.
                            if (iMax > System.Math.Max(maximumHeight / colCount, rowCount - 1))
                            {
                                top = spaceBetweenThumbnails / 2;
                                left = left + imgWidth;
                                iMax = 0;
                            }
                            iRlayout++;
                        }
                        // Balances the BeginInit above after every thumbnail has moved.
                        ctlGrid.EndInit();
                    }
                }
                // The grid is pinned to the top-left so its origin matches the positions just
                // computed.
                ctlGrid.HorizontalAlignment = HorizontalAlignment.Left;
                ctlGrid.VerticalAlignment = VerticalAlignment.Top;
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467198), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Lays the thumbnails out in rows, from left to right.
        /// </summary>
        private void LayoutHorizontally()
        {
            try
            {
                // Lays the thumbnails out in rows that fill left to right and then move down, the
                // mirror of the column layout.
                ctlScrollViewer.UpdateLayout();
                ctlScrollViewer.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                ctlScrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                int colCount = 1;
                int rowCount = 1;
                // Height of one row slot, using half a spacing and truncated. With height 150 and
                // spacing 20 it is 160.
                double controlHeight = (int)(thumbnailSize.Height + spaceBetweenThumbnails / 2);
                var imgWidth = thumbnailSize.Width + spaceBetweenThumbnails;
                var imgHeight = thumbnailSize.Height + spaceBetweenThumbnails;
                var svHeight = ctlScrollViewer.ViewportHeight - spaceBetweenThumbnails;
                var svWidth = ctlScrollViewer.ViewportWidth - spaceBetweenThumbnails;
                thumbnailsCount = thumbnailObjects == null ? 0 : thumbnailObjects.Count;
                if (thumbnailObjects != null)
                {
                    if (thumbnailObjects.Count > 0)
                    {
                        ctlGrid.BeginInit();
                        // Columns that fit across. A 500 pixel viewport gives ceil(480 / 120) = 4.
                        colCount = (int)System.Math.Ceiling(svWidth / imgWidth);
                        // At least one row. A 400 pixel viewport gives ceil(380 / 160) = 3, and a
                        // positive ThumbnailsMaxRows caps it below.
                        rowCount = (int)(svHeight <= controlHeight ? 1 : System.Math.Ceiling(svHeight / controlHeight));
                        if (ThumbnailsMaxRows > 0 && rowCount > ThumbnailsMaxRows) rowCount = ThumbnailsMaxRows;
                        if (ThumbnailsMaxRows == 1)
                            ctlScrollViewer.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
                        // The overflow in extra columns per row. With 3 rows, 4 columns and 20
                        // items, ceil(8 / 3) = 3, so the row length is 3 + 4 = 7.
                        decimal list = System.Math.Ceiling((decimal)((rowCount * colCount - thumbnailObjects.Count) * -1) / (decimal)rowCount);
                        int maximumWidth = (int)System.Math.Ceiling((decimal)((rowCount * colCount - thumbnailObjects.Count) * -1) / (decimal)rowCount) + colCount;
                        // When a whole row's worth of slots is empty, the row length from the
                        // previous layout is reused.
                        if (list < 0) maximumWidth = lastThumbnail;
                        lastThumbnail = maximumWidth;
                        int iRlayout = 0;
                        int iMax = 0;
                        int iMin = 0;
                        double left = SpaceBetweenThumbnails / 2;
                        double top = SpaceBetweenThumbnails / 2;
                        for (int index = 0; index < thumbnailObjects.Count; index++)
                        {
                            thumbnailObjects[iRlayout].ThumbnailLocation = new System.Windows.Point((int)left, (int)top);
                            thumbnailObjects[iRlayout].PositionThumbnail();
                            // Columns are spaced by the width plus a full spacing, 120 pixels in
                            // the running example.
                            left = left + thumbnailSize.Width + spaceBetweenThumbnails;
                            if (iMax == 0) iMin++;
                            iMax++;
                            // A new row starts after more than max(length / rows, columns - 1)
                            // items. With length 7 and 3 rows that is max(2, 3), so four items per
                            // row.
                            if (iMax > System.Math.Max(maximumWidth / rowCount, colCount - 1))
                            {
                                left = spaceBetweenThumbnails / 2;
                                // The row step is the height plus half a spacing, 160 pixels in
                                // the running example.
                                top = top + imgHeight - spaceBetweenThumbnails / 2;
                                iMax = 0;
                            }
                            iRlayout++;
                        }
                        ctlGrid.EndInit();
                    }
                }
                ctlGrid.HorizontalAlignment = HorizontalAlignment.Left;
                ctlGrid.VerticalAlignment = VerticalAlignment.Top;
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467198), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Lays the thumbnails out in rows that wrap at the visible width.
        /// </summary>
        private void LayoutWrap()
        {
            try
            {
                // Fills rows as wide as the viewport and then wraps to the next row. The row count
                // affects only lastThumbnail.
                ctlScrollViewer.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                ctlScrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                ctlScrollViewer.UpdateLayout();
                int colCount = 1;
                int rowCount = 1;
                double controlWidth = (int)(thumbnailSize.Width + spaceBetweenThumbnails);
                var canvasWidth = thumbnailSize.Width + spaceBetweenThumbnails;
                var canvasHeight = thumbnailSize.Height + spaceBetweenThumbnails;
                double svHeight = ctlScrollViewer.ViewportHeight - spaceBetweenThumbnails;
                double svWidth = ctlScrollViewer.ViewportWidth - spaceBetweenThumbnails;
                thumbnailsCount = thumbnailObjects == null ? 0 : thumbnailObjects.Count;
                if (thumbnailObjects != null)
                {
                    if (thumbnailObjects.Count > 0)
                    {
                        ctlGrid.BeginInit();
                        // A single item always gets one column, so it is never spread across the
                        // width.
                        if (thumbnailObjects.Count > 1)
                            colCount = (int)(svWidth <= controlWidth ? 1 : System.Math.Ceiling(svWidth / canvasWidth));
                        else colCount = 1;
                        // Rows that fit in the viewport. It feeds only the overflow figure kept in
                        // lastThumbnail.
                        rowCount = (int)System.Math.Ceiling(svHeight / canvasHeight);
                        // A positive ThumbnailsMaxRows caps the number of items per row.
                        if (ThumbnailsMaxRows > 0 && colCount > ThumbnailsMaxRows) colCount = ThumbnailsMaxRows;
                        decimal list = System.Math.Ceiling((decimal)((colCount * rowCount - thumbnailObjects.Count) * -1) / (decimal)colCount);
                        int maximumHeight = (int)System.Math.Ceiling((decimal)((colCount * rowCount - thumbnailObjects.Count) * -1) / (decimal)colCount) + rowCount;
                        int columns = 0;
                        if (list < 0) maximumHeight = lastThumbnail;
                        lastThumbnail = maximumHeight;
                        int iRLayout = 0;
                        int maxRlayout = 0;
                        int minRlayout = 0;
                        double left = SpaceBetweenThumbnails / 2;
                        double newleft = 0;
                        double top = SpaceBetweenThumbnails / 2;
                        for (int index = 0; index < thumbnailObjects.Count; index++)
                        {
                            // With 4 columns, the items sit at left 10, 130, 250 and 370, then
                            // wrap to top 170.
                            thumbnailObjects[iRLayout].ThumbnailLocation = new System.Windows.Point((int)left, (int)top);
                            thumbnailObjects[iRLayout].PositionThumbnail();
                            left = left + thumbnailSize.Width + spaceBetweenThumbnails;
                            // Counts how many distinct right edges were reached. That is the
                            // widest row in columns.
                            if (newleft < left)
                            {
                                newleft = left;
                                columns++;
                            }
                            if (maxRlayout == 0) minRlayout++;
                            maxRlayout++;
                            // After colCount items the row ends. Top advances by the height plus
                            // half a spacing, 160 pixels with the defaults.
                            if (maxRlayout > colCount - 1)
                            {
                                top = top + thumbnailSize.Height + spaceBetweenThumbnails / 2;
                                left = spaceBetweenThumbnails / 2;
                                maxRlayout = 0;
                            }
                            iRLayout++;
                        }
                        ctlGrid.EndInit();
                    }
                }
                ctlGrid.HorizontalAlignment = HorizontalAlignment.Left;
                ctlGrid.VerticalAlignment = VerticalAlignment.Top;
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467198), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Determines which thumbnails are inside the visible area and starts loading them.
        /// </summary>
        private void GetCurrentlyDisplayedThumbnails()
        {
            // Compares every thumbnail's rectangle with the viewport, shows those that intersect
            // and hides the rest. The timer is started when any are visible.
            try
            {
                if (thumbnailObjects != null && thumbnailObjects.Count > 0)
                {
                    // The queue is created on the first visibility pass and reused afterwards.
                    if (loadPages == null) loadPages = new List<int>();
                    visiblePages.Clear();
                    for (int index = 0; index <= thumbnailObjects.Count - 1; index++)
                    {
                        System.Windows.Point tlPos = thumbnailObjects[index].Thumbnail.Position;
                        // Positions are converted into viewport coordinates by subtracting the
                        // scroll offsets.
                        int x2 = System.Convert.ToInt32(tlPos.X - ctlScrollViewer.HorizontalOffset);
                        int y2 = System.Convert.ToInt32(tlPos.Y - ctlScrollViewer.VerticalOffset);
                        // For example, an item at (130, 650) scrolled by 500 lands at (130, 150).
                        // With size 100 by 150 it intersects a 480 by 400 viewport.
                        System.Drawing.Rectangle PageView = new System.Drawing.Rectangle(x2, y2, (int)thumbnailSize.Width, (int)thumbnailSize.Height);
                        // The visible area starts at the viewport origin, since the item rectangle
                        // is already offset.
                        System.Drawing.Rectangle VisibleArea = new System.Drawing.Rectangle(0, 0, (int)ctlScrollViewer.ViewportWidth, (int)ctlScrollViewer.ViewportHeight);
                        if (PageView.IntersectsWith(VisibleArea))
                        {
                            thumbnailObjects[index].Thumbnail.Visibility = Visibility.Visible;
                            thumbnailObjects[index].IsVisible = true;
                            if (!visiblePages.Contains(index))
                                visiblePages.Add(index);
                        }
                        else
                        {
                            // Items that scroll out are hidden, and only items already visible are
                            // touched.
                            if (thumbnailObjects[index].Thumbnail.Visibility == Visibility.Visible)
                                thumbnailObjects[index].Thumbnail.Visibility = Visibility.Hidden;
                            if (visiblePages.Contains(index))
                                visiblePages.Remove(index);
                        }
                    }
                    // Starts the timer only if it is not running, so repeated scrolls do not
                    // restart its interval.
                    lock (visibleLocker)
                    {
                        if (visiblePages.Count > 0 && timer != null && !timer.IsEnabled)
                            timer.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467140), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Queues the displayed thumbnails that are not loaded yet.
        /// </summary>
        private void LoadImagesInCurrentView()
        {
            // Queues each visible thumbnail that has no image, is not already queued and still has
            // LoadState 0, then marks it with LoadState 1.
            if (visiblePages != null && visiblePages.Count > 0)
            {
                // Runs from the last visible index down to the first, so pages are queued in
                // reverse order.
                for (int index = visiblePages.Count - 1; index >= 0; index--)
                {
                    // LoadState 1 marks a queued item, so the same page is never queued twice,
                    // even after a new visibility pass.
                    if (!thumbnailObjects[visiblePages[index]].Thumbnail.IsThumbnailLoaded && !loadPages.Contains(visiblePages[index]) && thumbnailObjects[visiblePages[index]].LoadState == 0)
                    {
                        thumbnailObjects[visiblePages[index]].LoadState = 1;
                        loadPages.Add(visiblePages[index]);
                    }
                    // Without on-demand loading, every visible thumbnail shows a busy indicator.
                    if (!loadOnDemand)
                    {
                        thumbnailObjects[visiblePages[index]].Thumbnail.UseBusyIndicator = true;
                    }
                }
            }
        }

        /// <summary>
        /// Queues the visible pages and sends them when the gate is open. The timer stops once
        /// nothing is queued and the gate is open.
        /// </summary>
        private void LoadImageThumbnailsInCurrentView()
        {
            lock (loadLocker)
            {
                LoadImagesInCurrentView();
                // Dispatches only when pages wait and no batch is in flight; otherwise the queue
                // waits for the next tick.
                if (loadPages != null && loadPages.Count > 0 && canLoadThumbnails)
                {
                    if (loadDirectory)
                    {
                        // A thread count of zero is resolved here too, in case loading starts
                        // before InitializeObjects resolved it.
                        if (numberWorkingThreads == 0 && System.Environment.ProcessorCount > 0)
                        {
                            numberWorkingThreads = System.Environment.ProcessorCount;
                        }
                        else if (numberWorkingThreads == 0 && System.Environment.ProcessorCount <= 0)
                        {
                            numberWorkingThreads = 1;
                        }
                        // There are never more batches than queued pages. With 5 pages and 2
                        // threads the round robin below gives pages 0, 2 and 4 to one batch and 1
                        // and 3 to the other.
                        var eCount = numberWorkingThreads;
                        if (loadPages.Count < numberWorkingThreads) eCount = loadPages.Count;
                        List<int>[] pages = new List<int>[eCount];
                        int k = 0;
                        foreach (int page in loadPages)
                        {
                            if (pages[k] == null) pages[k] = new List<int>();
                            pages[k].Add(page);
                            if (k < eCount - 1) k++;
                            else k = 0;
                        }
                        // Each batch is configured and sent separately, and the gate is closed
                        // before each send.
                        for (int i = 0; i < eCount; i++)
                        {
                            canLoadThumbnails = false;
                            imageThumbnails.ThumbnailSize = new System.Drawing.Size((int)thumbnailSize.Width, (int)thumbnailSize.Height);
                            imageThumbnails.DrawAnnotations = DrawAnnotations;
                            imageThumbnails.IsDirectoryThumbnailsLoad = loadDirectory;
                            // The loader reads file paths and sources from the parallel file list.
                            imageThumbnails.ThumbnailItems = fileCollection;
                            imageThumbnails.LoadDirectoryThumbnails(pages[i], pages[i].Count);
                        }
                        // Without on-demand loading the timer stops after the first directory
                        // dispatch.
                        if (!loadOnDemand) timer.Stop();
                    }
                    else
                    {
                        // Image pages are sent as one ascending batch.
                        canLoadThumbnails = false;
                        imageThumbnails.ThumbnailSize = new System.Drawing.Size((int)thumbnailSize.Width, (int)thumbnailSize.Height);
                        imageThumbnails.DrawAnnotations = DrawAnnotations;
                        loadPages.Sort();
                        imageThumbnails.LoadThumbnails(loadPages, true);
                    }
                    // The queue is emptied after dispatch. The pages stay at LoadState 1, so they
                    // are not queued again.
                    loadPages.Clear();
                    return;
                }
                // Nothing left to send and no load in flight, so the timer stops until the next
                // visibility pass starts it.
                if (canLoadThumbnails)
                {
                    timer.Stop();
                    loadPages.Clear();
                }
            }
        }

        /// <summary>
        /// Places a thumbnail that was added to the collection.
        /// </summary>
        private void ThumbnailObjectAdded(int index, ThumbnailObject value)
        {
            // Places a thumbnail after the collection reported it added, wires it, renumbers,
            // relays out and runs a visibility pass. Null values are ignored.
            if (value != null)
            {
                System.Windows.Point loc = new System.Windows.Point(0, 0);
                if (index == -1)
                {
                    // For index -1 the new object is treated as already the last item, so Count -
                    // 2 is its predecessor.
                    loc = thumbnailObjects[thumbnailObjects.Count - 2].ThumbnailLocation;
                }
                else if (index == 0)
                {
                    loc = new System.Windows.Point(spaceBetweenThumbnails, spaceBetweenThumbnails);
                }
                else
                {
                    loc = thumbnailObjects[index - 1].ThumbnailLocation;
                }
                // The provisional location is one slot past the predecessor; the full layout below
                // replaces it.
                if (displayLayout == DisplayLayout.Horizontal)
                {
                    loc.X = loc.X + thumbnailSize.Width + spaceBetweenThumbnails;
                    value.ThumbnailLocation = loc;
                    loc.X = loc.X + thumbnailSize.Width + spaceBetweenThumbnails;
                }
                else
                {
                    loc.Y = loc.Y + thumbnailSize.Height + spaceBetweenThumbnails;
                    value.ThumbnailLocation = loc;
                    loc.Y = loc.Y + thumbnailSize.Height + spaceBetweenThumbnails;
                }
                // -1 makes the next layout reuse -1 if the viewport is not full.
                lastThumbnail = -1;
                string indxNum;
                // An append adds its file entry at the end. An insert puts it at the index and
                // renumbers every later item.
                if (index == -1)
                {
                    fileCollection.Add(new ThumbnailItem() { FilePath = value.ThumbnailFilePath, FileSource = value.ThumbnailFileSource });
                    value.Thumbnail.ThumbnailIndex = thumbnailObjects.Count - 1;
                }
                else
                {
                    fileCollection.Insert(index, new ThumbnailItem() { FilePath = value.ThumbnailFilePath, FileSource = value.ThumbnailFileSource });
                    value.Thumbnail.ThumbnailIndex = index;
                    for (int i = index; i < thumbnailObjects.Count; i++)
                    {
                        thumbnailObjects[i].Thumbnail.ThumbnailIndex = i;
                        thumbnailObjects[i].Thumbnail.ThumbnailCaption = defaultThumbnailCaption + i.ToString();
                    }
                }
                ctlGrid.Children.Add(value.Thumbnail);
                // The whole set is laid out again, since an insert shifts every following item.
                switch (displayLayout)
                {
                    case DisplayLayout.Vertical:
                        LayoutVertically();
                        break;

                    case DisplayLayout.Wrap:
                        LayoutWrap();
                        break;

                    case DisplayLayout.Horizontal:
                        LayoutHorizontally();
                        break;

                    default:
                        LayoutPanel();
                        break;
                }
                value.Thumbnail.HorizontalAlignment = HorizontalAlignment.Left;
                value.Thumbnail.VerticalAlignment = VerticalAlignment.Top;
                value.Thumbnail.Width = thumbnailSize.Width;
                value.Thumbnail.Height = thumbnailSize.Height;
                value.Thumbnail.HighLightColorBrush = new System.Windows.Media.SolidColorBrush(thumbnailHighlightColor);
                value.Thumbnail.BorderBrush = new System.Windows.Media.SolidColorBrush(thumbnailBorderColor);
                value.Thumbnail.BackColor = new System.Windows.Media.SolidColorBrush(thumbnailBackground);
                value.Thumbnail.SelectionThickness = thumbnailSelectionThickness;
                value.Thumbnail.BorderColor = new System.Windows.Media.SolidColorBrush(thumbnailBorderColor);
                value.Thumbnail.SelectionBorderColor = new System.Windows.Media.SolidColorBrush(thumbnailSelectionBorderColor);
                value.Thumbnail.CaptionForeground = new System.Windows.Media.SolidColorBrush(thumbnailCaptionForeground);
                // The caption is rebuilt from the start number and the object's index, or is just
                // the default caption when numbers are hidden.
                indxNum = (captionStartNumber + value.ThumbnailIndex).ToString();
                if (!showCaptionNumbers) indxNum = string.Empty;
                value.ThumbnailCaption = defaultThumbnailCaption + indxNum;
                // The new thumbnail gets the same eight event handlers as a built one.
                value.Thumbnail.ThumbnailClick += new Thumbnail.ThumbnailClickHandler(Thumbnail_Click);
                value.Thumbnail.ThumbnailSelectionClick += new Thumbnail.ThumbnailSelectionClickHandler(Thumbnail_SelectionClick);
                value.Thumbnail.ThumbnailMouseDoubleClick += new Thumbnail.ThumbnailMouseDoubleClickHandler(Thumbnail_MouseDoubleClick);
                value.Thumbnail.ThumbnailDragStarted += new Thumbnail.ThumbnailDragStartedHandler(Thumbnail_DragStarted);
                value.Thumbnail.ThumbnailMouseLeftButtonDown += new Thumbnail.ThumbnailMouseLeftButtonDownHandler(Thumbnail_MouseLeftButtonDown);
                value.Thumbnail.ThumbnailMouseRightButtonDown += new Thumbnail.ThumbnailMouseRightButtonDownHandler(Thumbnail_MouseRightButtonDown);
                value.Thumbnail.ThumbnailMouseEnter += new Thumbnail.ThumbnailMouseEnterHandler(Thumbnail_MouseEnter);
                value.Thumbnail.ThumbnailMouseLeave += new Thumbnail.ThumbnailMouseLeaveHandler(Thumbnail_MouseLeave);
                // A visibility pass queues the new item if it sits in the viewport.
                GetCurrentlyDisplayedThumbnails();
            }
        }

        /// <summary>
        /// Inserts a thumbnail in the collection.
        /// </summary>
        private void ThumbnailObjectInserted(int index, ThumbnailObject value)
        {
            // Puts a blank thumbnail into the collection without a change event, either at the end
            // or at an index. It applies the appearance and wiring but does no layout.
            int indxNum;
            if (value != null)
            {
                // It stays hidden until a visibility pass finds it in the viewport.
                value.Thumbnail.Visibility = Visibility.Hidden;
                value.Thumbnail.HorizontalAlignment = HorizontalAlignment.Left;
                value.Thumbnail.VerticalAlignment = VerticalAlignment.Top;
                value.Thumbnail.Width = thumbnailSize.Width;
                value.Thumbnail.Height = thumbnailSize.Height;
                value.Thumbnail.HighLightColorBrush = new System.Windows.Media.SolidColorBrush(thumbnailHighlightColor);
                value.Thumbnail.BorderBrush = new System.Windows.Media.SolidColorBrush(thumbnailBorderColor);
                value.Thumbnail.BackColor = new System.Windows.Media.SolidColorBrush(thumbnailBackground);
                value.Thumbnail.SelectionThickness = thumbnailSelectionThickness;
                value.Thumbnail.BorderColor = new System.Windows.Media.SolidColorBrush(thumbnailBorderColor);
                value.Thumbnail.SelectionBorderColor = new System.Windows.Media.SolidColorBrush(thumbnailSelectionBorderColor);
                value.Thumbnail.CaptionForeground = new System.Windows.Media.SolidColorBrush(thumbnailCaptionForeground);
                value.Thumbnail.ThumbnailClick += new Thumbnail.ThumbnailClickHandler(Thumbnail_Click);
                value.Thumbnail.ThumbnailSelectionClick += new Thumbnail.ThumbnailSelectionClickHandler(Thumbnail_SelectionClick);
                value.Thumbnail.ThumbnailMouseDoubleClick += new Thumbnail.ThumbnailMouseDoubleClickHandler(Thumbnail_MouseDoubleClick);
                value.Thumbnail.ThumbnailDragStarted += new Thumbnail.ThumbnailDragStartedHandler(Thumbnail_DragStarted);
                value.Thumbnail.ThumbnailMouseLeftButtonDown += new Thumbnail.ThumbnailMouseLeftButtonDownHandler(Thumbnail_MouseLeftButtonDown);
                value.Thumbnail.ThumbnailMouseRightButtonDown += new Thumbnail.ThumbnailMouseRightButtonDownHandler(Thumbnail_MouseRightButtonDown);
                value.Thumbnail.ThumbnailMouseEnter += new Thumbnail.ThumbnailMouseEnterHandler(Thumbnail_MouseEnter);
                value.Thumbnail.ThumbnailMouseLeave += new Thumbnail.ThumbnailMouseLeaveHandler(Thumbnail_MouseLeave);
                // -1 appends with AddSilently, and any other index inserts with InsertSilently.
                // Neither reaches ThumbnailObjectAdded.
                if (index == -1)
                {
                    value.Thumbnail.ThumbnailIndex = thumbnailObjects.Count - 1;
                    thumbnailObjects.AddSilently(value);
                }
                else
                {
                    value.Thumbnail.ThumbnailIndex = index;
                    thumbnailObjects.InsertSilently(index, value);
                    // After an insert, every item's ThumbnailIndex is rewritten. Captions that
                    // begin with the default caption are rebuilt.
                    for (int i = 0; i < thumbnailObjects.Count; i++)
                    {
                        thumbnailObjects[i].Thumbnail.ThumbnailIndex = i;
                        if (thumbnailObjects[i].Thumbnail.ThumbnailCaption.StartsWith(defaultThumbnailCaption))
                        {
                            thumbnailObjects[i].Thumbnail.ThumbnailCaption = defaultThumbnailCaption + (i + 1).ToString();
                        }
                    }
                }
                // The caption number is the start number plus the object's index.
                indxNum = captionStartNumber + value.ThumbnailIndex;
                string num = indxNum.ToString();
                if (!showCaptionNumbers) num = string.Empty;
                value.ThumbnailCaption = defaultThumbnailCaption + num;
                ctlGrid.Children.Add(value.Thumbnail);
                // Applies the template at once, so the control's parts exist before the loader
                // fills it.
                value.Thumbnail.ApplyTemplate();
            }
        }

        /// <summary>
        /// Removes an existing thumbnail from the display.
        /// </summary>
        private void ThumbnailObjectRemoved(int index, ThumbnailObject value)
        {
            // Removes a thumbnail from the grid after the collection reported it removed, fixes
            // the file list and later indices, relays out and disposes the control.
            lastThumbnail = -1;
            int startIndex = 0;
            if (fileCollection != null)
            {
                if (fileCollection.Count > 0)
                {
                    // Without an index, the file entry is found by IsThumbnailItemOf and
                    // renumbering starts at the object's own index.
                    if (index == -1)
                    {
                        var li = fileCollection.Where(item => IsThumbnailItemOf(item, value));
                        if (li.Any()) fileCollection.Remove(li.First());
                        startIndex = value.ThumbnailIndex;
                    }
                    else
                    {
                        // With an index, the file entry at the same position is removed, keeping
                        // the two lists parallel.
                        fileCollection.RemoveAt(index);
                        startIndex = index;
                    }
                }
            }
            ctlGrid.Children.Remove(value.Thumbnail);
            // Later items shifted down by one, so their indices are rewritten. Captions that begin
            // with the default caption are rebuilt.
            for (int i = startIndex; i < thumbnailObjects.Count; i++)
            {
                thumbnailObjects[i].Thumbnail.ThumbnailIndex = i;
                if (thumbnailObjects[i].Thumbnail.ThumbnailCaption.StartsWith(defaultThumbnailCaption))
                {
                    thumbnailObjects[i].Thumbnail.ThumbnailCaption = defaultThumbnailCaption + i.ToString();
                }
            }
            // The grid is updated before relayout, so the removed child no longer affects the
            // measurements.
            ctlGrid.UpdateLayout();
            switch (displayLayout)
            {
                case DisplayLayout.Vertical:
                    LayoutVertically();
                    break;

                case DisplayLayout.Wrap:
                    LayoutWrap();
                    break;

                case DisplayLayout.Horizontal:
                    LayoutHorizontally();
                    break;

                default:
                    LayoutPanel();
                    break;
            }
            // A visibility pass may reveal and queue items that moved into view.
            GetCurrentlyDisplayedThumbnails();
            // The handlers are removed and the control disposed only after layout, when it is no
            // longer a grid child.
            if (value != null)
            {
                value.Thumbnail.ThumbnailClick -= new Thumbnail.ThumbnailClickHandler(Thumbnail_Click);
                value.Thumbnail.ThumbnailSelectionClick -= new Thumbnail.ThumbnailSelectionClickHandler(Thumbnail_SelectionClick);
                value.Thumbnail.ThumbnailMouseDoubleClick -= new Thumbnail.ThumbnailMouseDoubleClickHandler(Thumbnail_MouseDoubleClick);
                value.Thumbnail.ThumbnailDragStarted -= new Thumbnail.ThumbnailDragStartedHandler(Thumbnail_DragStarted);
                value.Thumbnail.ThumbnailMouseLeftButtonDown -= new Thumbnail.ThumbnailMouseLeftButtonDownHandler(Thumbnail_MouseLeftButtonDown);
                value.Thumbnail.ThumbnailMouseRightButtonDown -= new Thumbnail.ThumbnailMouseRightButtonDownHandler(Thumbnail_MouseRightButtonDown);
                value.Thumbnail.ThumbnailMouseEnter -= new Thumbnail.ThumbnailMouseEnterHandler(Thumbnail_MouseEnter);
                value.Thumbnail.ThumbnailMouseLeave -= new Thumbnail.ThumbnailMouseLeaveHandler(Thumbnail_MouseLeave);
                value.Thumbnail.Dispose();
                value.Thumbnail = null;
            }
        }

        /// <summary>
        /// Creates the semi-transparent copy of a thumbnail that follows the mouse while dragging.
        /// </summary>
        private void SetDragControl(Thumbnail PassedCtlImgTh)
        {
            // Replaces any ghost with a half-transparent thumbnail showing the dragged image,
            // placed at pointWhereMouseDown on the overlay.
            try
            {
                controlsContainer.Children.Clear();
                if (dragControl != null)
                    dragControl.Dispose();
                dragControl = new Thumbnail();
                dragControl.Width = thumbnailSize.Width;
                dragControl.Height = thumbnailSize.Height;
                dragControl.ThumbnailIndex = PassedCtlImgTh.ThumbnailIndex;
                dragControl.Opacity = 0.5;
                dragControl.RealThumbnail = PassedCtlImgTh.RealThumbnail;
                controlsContainer.Children.Add(dragControl);
                // The layout is updated before the image is set, so the new control has its
                // template parts.
                controlsContainer.UpdateLayout();
                dragControl.ThumbnailImageSource = PassedCtlImgTh.ThumbnailImageSource;
                Canvas.SetLeft(dragControl, pointWhereMouseDown.X);
                Canvas.SetTop(dragControl, pointWhereMouseDown.Y);
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711467236), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the index of the thumbnail under the given position, other than the current one.
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <returns>The thumbnail index, or -1.</returns>
        private int GetThumbnailIndexAt(System.Windows.Point pos)
        {
            // Returns the first thumbnail containing the point, skipping the current one. That
            // keeps the dragged item from counting as its own drop target.
            for (int index = 0; index <= thumbnailObjects.Count - 1; index++)
            {
                if (thumbnailObjects[index].Thumbnail.ContainsPoint(pos) && index != currentThumbnailIndex)
                    return index;
            }
            return -1;
        }

        /// <summary>
        /// Gets the supported files of a directory that match the directory filters.
        /// </summary>
        /// <param name="di">The directory.</param>
        /// <returns>The full paths of the files.</returns>
        private List<string> GetFilePaths(DirectoryInfo di)
        {
            // Lists full paths of the directory's files whose extension is supported. When filters
            // exist, the lower-cased extension must also appear among them.
            List<string> Files = new List<string>();
            foreach (FileInfo fi in di.GetFiles())
            {
                if (Helper.IsFileExtensionSupported(fi.Extension))
                {
                    // No filters means every supported file is accepted.
                    if (directoryFilters.Count == 0)
                    {
                        Files.Add(fi.FullName);
                        continue;
                    }
                    // Only the extension is lowered here; the filters were lowered by SetFilters.
                    if (directoryFilters.Contains(fi.Extension.ToLower()))
                        Files.Add(fi.FullName);
                }
            }
            return Files;
        }

        /// <summary>
        /// Parses the filter text. It splits on a separator character from the string table and
        /// keeps, lower-cased, only entries that start with a string-table prefix.
        /// </summary>
        private void SetFilters(string filters)
        {
            directoryFilters.Clear();
            // A null or empty filter leaves the list empty, so every supported file passes.
            if (String.IsNullOrEmpty(filters)) return;
            string[] filter = filters.Split(System.Convert.ToChar(StringTable.Get(1711467204)));
            if (filter.Length != 0)
            {
                foreach (string sFilter in filter)
                {
                    if (sFilter.StartsWith(StringTable.Get(1711467228)))
                        directoryFilters.Add(sFilter.ToLower());
                }
            }
        }

        /// <summary>
        /// Replaces the grid contents with a half-transparent image and text panel. When the grid
        /// does not exist yet, it leaves a request for OnApplyTemplate.
        /// </summary>
        private void DisplayTrialInformation()
        {
            // Shown at most once until a build or Close clears isTrialMessageDisplayed.
            if (isTrialMessageDisplayed)
                return;
            try
            {
                StackPanel cb = new StackPanel();
                cb.Orientation = Orientation.Vertical;
                cb.Width = 138;
                cb.Height = 148;
                System.Windows.Controls.Image ctlIm = new System.Windows.Controls.Image();
                ctlIm.HorizontalAlignment = HorizontalAlignment.Center;
                // The image and caption come from resource names in the string table.
                ctlIm.Source = Helper.GetResourceImage(StringTable.Get(1711467220), StringTable.Get(1711466785));
                ctlIm.Height = 128;
                ctlIm.Width = 128;
                cb.Children.Add(ctlIm);
                TextBlock ctlTb = new TextBlock();
                ctlTb.Text = StringTable.Get(1711466760);
                cb.Children.Add(ctlTb);
                cb.Opacity = 0.5;
                if (ctlGrid != null)
                {
                    // All grid children are removed, so any thumbnails vanish behind the panel.
                    ctlGrid.Children.Clear();
                    ctlGrid.Children.Add(cb);
                    isTrialMessageDisplayed = true;
                    sendTrialMessage = false;
                }
                else
                {
                    // The template is not applied yet; OnApplyTemplate checks this flag and shows
                    // the panel then.
                    sendTrialMessage = true;
                }
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466773), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Lays the thumbnails out again and reloads the displayed ones.
        /// </summary>
        private void RefreshThumbnails()
        {
            // Lays the current set out again and reruns the visibility pass, without rebuilding
            // any control.
            switch (displayLayout)
            {
                case DisplayLayout.Vertical:
                    LayoutVertically();
                    break;

                case DisplayLayout.Wrap:
                    LayoutWrap();
                    break;

                case DisplayLayout.Horizontal:
                    LayoutHorizontally();
                    break;

                default:
                    LayoutPanel();
                    break;
            }
            GetCurrentlyDisplayedThumbnails();
            // If anything was added after the overlay, it is moved back to the end so the drag
            // ghost stays on top.
            if (ctlGrid.Children.IndexOf(controlsContainer) < ctlGrid.Children.Count - 1)
            {
                ctlGrid.Children.Remove(controlsContainer);
                ctlGrid.Children.Add(controlsContainer);
            }
        }

        /// <summary>
        /// Marks the thumbnail the mouse is currently over while dragging.
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <returns>The index of the thumbnail under the mouse, or -1.</returns>
        internal int MarkDragOverThumbnail(System.Windows.Point pos)
        {
            // Highlights the thumbnail under the point, or clears every highlight when there is
            // none. Returns the index found, even if the highlight step fails.
            int ovlapIndex = GetThumbnailIndexAt(pos);
            try
            {
                if (thumbnailObjects == null || thumbnailObjects.Count == 0)
                    return -1;
                if (ovlapIndex != -1)
                {
                    // Only the newly found target is marked. An earlier highlight is cleared
                    // through the ThumbnailObject flags when the pointer moves off every target.
                    thumbnailObjects[ovlapIndex].Thumbnail.IsDragOver = true;
                    dragOverIndex = ovlapIndex;
                }
                else
                {
                    if (dragOverIndex != -1)
                    {
                        foreach (ThumbnailObject th in thumbnailObjects)
                        {
                            if (th.IsDragOver)
                            {
                                th.Thumbnail.IsDragOver = false;
                            }
                        }
                    }
                    dragOverIndex = -1;
                }
            }
            catch
            {
                // ignored
            }
            return ovlapIndex;
        }

        #endregion
        #region "Operations"

        /// <summary>
        /// Loads the thumbnails of the image file.
        /// </summary>
        public void LoadThumbnails()
        {
            // Loads the file at ImageFilePath when the manager is empty, then rebuilds thumbnails
            // for its pages. A manager owned by this control is closed first.
            try
            {
                // Only a manager owned by this control is closed. With an editor, its pages are
                // shown as they are.
                if (imgEditComponent == null && imageManager.ICImage != null && imageManager.ICImage.ImagePagesCount > 0)
                    imageManager.Close();
                if (imageManager.ICImage == null || imageManager.ICImage.ImagePagesCount == 0)
                {
                    // A missing file is skipped silently, so the build that follows shows whatever
                    // the manager holds.
                    if (System.IO.File.Exists(imageFilePath))
                    {
                        imageManager.ImageFilePath = imageFilePath;
                        imageManager.LoadImage();
                    }
                }
                loadThumbnailsEvents = canLoadThumbnails = false;
                ClearThumbnails();
                // Leaves directory mode so the page-based loader path is used.
                loadDirectory = false;
                InitializeThumbnails();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466875), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads the thumbnails of a bitmap.
        /// </summary>
        public void LoadThumbnails(System.Drawing.Bitmap ImageBitmap)
        {
            // Loads a bitmap into the manager and rebuilds thumbnails for its pages.
            try
            {
                if (imgEditComponent == null && imageManager.ICImage != null && imageManager.ICImage.ImagePagesCount > 0)
                    imageManager.Close();
                loadThumbnailsEvents = canLoadThumbnails = false;
                ClearThumbnails();
                // The image is loaded after ClearThumbnails, so stale controls never show the new
                // pages.
                imageManager.LoadImage(ImageBitmap);
                loadDirectory = false;
                InitializeThumbnails();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466875), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads the thumbnails of an image from the byte array.
        /// </summary>
        public void LoadThumbnails(byte[] ImageSource)
        {
            // Loads an image from bytes and rebuilds thumbnails for its pages.
            try
            {
                if (imgEditComponent == null && imageManager.ICImage != null && imageManager.ICImage.ImagePagesCount > 0)
                    imageManager.Close();
                loadThumbnailsEvents = canLoadThumbnails = false;
                ClearThumbnails();
                imageManager.LoadImage(ImageSource);
                loadDirectory = false;
                InitializeThumbnails();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466875), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads the thumbnails of an image from the Uri.
        /// </summary>
        public void LoadThumbnails(Uri ImageUri)
        {
            // Loads an image from a URI, passing false as the second argument, and rebuilds
            // thumbnails for its pages.
            try
            {
                if (imgEditComponent == null && imageManager.ICImage != null && imageManager.ICImage.ImagePagesCount > 0)
                    imageManager.Close();
                loadThumbnailsEvents = canLoadThumbnails = false;
                ClearThumbnails();
                imageManager.LoadImage(ImageUri, false);
                loadDirectory = false;
                InitializeThumbnails();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466875), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Load directory images as thumbnails.
        /// </summary>
        /// <param name="DirectoryPath">The directory path.</param>
        public void LoadThumbnails(string DirectoryPath)
        {
            // Shows the supported files of a directory as thumbnails, applying DirectoryFilter
            // when it is set. A missing directory is reported through ErrorOccurred.
            try
            {
                if (imgEditComponent == null && imageManager.ICImage != null && imageManager.ICImage.ImagePagesCount > 0)
                    imageManager.Close();
                if (!System.IO.Directory.Exists(DirectoryPath))
                {
                    // The message text comes from the string table, and the catch below reports
                    // it.
                    throw new Exception(StringTable.Get(1711466816));
                }
                loadThumbnailsEvents = canLoadThumbnails = false;
                ClearThumbnails();
                // Existing filters are kept when DirectoryFilter is empty, since SetFilters is
                // skipped.
                if (!string.IsNullOrEmpty(directoryFilter))
                {
                    SetFilters(directoryFilter);
                }
                loadDirectory = true;
                directoryPath = DirectoryPath;
                InitializeDirectoryThumbnails();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466875), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Load directory images as thumbnails.
        /// </summary>
        /// <param name="DirectoryPath">The directory path.</param>
        /// <param name="Filter">The directory filter.</param>
        public void LoadThumbnails(string DirectoryPath, string Filter)
        {
            // The filter argument replaces DirectoryFilter. An empty one clears the text, but any
            // previously parsed filters remain in the list.
            if (!string.IsNullOrEmpty(Filter))
            {
                directoryFilter = Filter;
                SetFilters(directoryFilter);
            }
            else
            {
                directoryFilter = string.Empty;
            }
            try
            {
                if (imgEditComponent == null && imageManager.ICImage != null && imageManager.ICImage.ImagePagesCount > 0)
                    imageManager.Close();
                loadThumbnailsEvents = canLoadThumbnails = false;
                ClearThumbnails();
                if (!System.IO.Directory.Exists(DirectoryPath))
                {
                    throw new Exception(StringTable.Get(1711466816));
                }
                loadDirectory = true;
                directoryPath = DirectoryPath;
                InitializeDirectoryThumbnails();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    // Unlike the other overloads, this path does not update LastError.
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466875), ex.Message);
                }
            }
        }

        /// <summary>
        /// Load list of images as thumbnails.
        /// </summary>
        /// <param name="FileNames">List of image filenames.</param>
        public void LoadThumbnails(List<string> FileNames)
        {
            // Shows the listed files that exist and have a supported extension. A null list does
            // nothing, and a list with nothing valid produces an empty set.
            try
            {
                if (imgEditComponent == null && imageManager.ICImage != null && imageManager.ICImage.ImagePagesCount > 0)
                    imageManager.Close();
                if (FileNames != null)
                {
                    var fileExts = Helper.GetSupportedFileExtensions();
                    List<ThumbnailObject> tmpCollection = new List<ThumbnailObject>();
                    foreach (string s in FileNames)
                    {
                        FileInfo fi = new FileInfo(s);
                        // The extension is lowered before lookup in the supported list.
                        if (fi.Exists && fileExts.Contains(fi.Extension.ToLower()))
                            tmpCollection.Add(new ThumbnailObject(s));
                    }
                    canLoadThumbnails = loadThumbnailsEvents = false;
                    ClearThumbnails();
                    // File lists use directory mode, so loading goes through the per-file path.
                    loadDirectory = true;
                    LoadImageThumbnails(tmpCollection);
                }
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466875), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Load list of image byte arrays as thumbnails.
        /// </summary>
        /// <param name="ImageSources">List of image byte arrays.</param>
        public void LoadThumbnails(List<byte[]> ImageSources)
        {
            // Shows each byte array as one thumbnail in the given order, using directory mode.
            try
            {
                if (imgEditComponent == null && imageManager.ICImage != null && imageManager.ICImage.ImagePagesCount > 0)
                    imageManager.Close();
                if (ImageSources != null)
                {
                    List<ThumbnailObject> tmpCollection = new List<ThumbnailObject>();
                    foreach (byte[] s in ImageSources)
                    {
                        tmpCollection.Add(new ThumbnailObject(s));
                    }
                    canLoadThumbnails = loadThumbnailsEvents = false;
                    ClearThumbnails();
                    loadDirectory = true;
                    LoadImageThumbnails(tmpCollection);
                }
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466875), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Refreshes all loaded image thumbnail objects.
        /// </summary>
        public void ImgThumbnailsRefresh()
        {
            // Rebuilds every thumbnail from the current source: the image pages, or the directory
            // in directory mode.
            try
            {
                loadThumbnailsEvents = canLoadThumbnails = false;
                ClearThumbnails();
                // File-list and byte-array sets also use directory mode, so their refresh rescans
                // directoryPath.
                if (!loadDirectory) InitializeThumbnails();
                else
                    InitializeDirectoryThumbnails();
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466915), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Refreshes a specific image thumbnail object.
        /// </summary>
        /// <param name="PageIndex">Index of the thumbnail.</param>
        public void ImgThumbnailsRefresh(int PageIndex)
        {
            // Re-renders one thumbnail when the index is below the count and a loader exists. The
            // loader is asked for a size 23 pixels shorter than the control.
            try
            {
                if (thumbnailObjects != null && thumbnailsCount > PageIndex && imageThumbnails != null)
                {
                    if (!loadDirectory)
                    {
                        imageThumbnails.ThumbnailSize = new System.Drawing.Size((int)thumbnailSize.Width, (int)thumbnailSize.Height - 23);
                        // Page thumbnails are reloaded by index only.
                        imageThumbnails.LoadThumbnails(PageIndex);
                    }
                    else
                    {
                        imageThumbnails.ThumbnailSize = new System.Drawing.Size((int)thumbnailSize.Width, (int)thumbnailSize.Height - 23);
                        // In directory mode the object's file path goes to the loader as well.
                        imageThumbnails.LoadThumbnails(PageIndex, thumbnailObjects[PageIndex].ThumbnailFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466915), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Lays the loaded thumbnails out again, optionally clearing their busy indicators.
        /// </summary>
        /// <param name="Clear"><c>true</c> to clear the busy indicators.</param>
        public void ImgThumbnailsReload(bool Clear)
        {
            int i;
            try
            {
                // Runs only when no load is in progress and a build has finished.
                if (imageThumbnails != null && !imageThumbnails.IsWorking && loadThumbnailsEvents)
                {
                    if (Clear && thumbnailObjects != null && thumbnailObjects.Count > 0)
                    {
                        for (i = 0; i < thumbnailObjects.Count; i++)
                        {
                            // Clear removes every busy indicator before the gate reopens.
                            thumbnailObjects[i].Thumbnail.UseBusyIndicator = false;
                        }
                    }
                    // The gate reopens before the refresh, so its visibility pass can dispatch
                    // right away.
                    canLoadThumbnails = true;
                    RefreshThumbnails();
                }
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466915), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Selects thumbnails by their indices in the collection.
        /// </summary>
        /// <param name="Indexes">The thumbnail indices.</param>
        public void SelectThumbnails(List<int> Indexes)
        {
            // Replaces the selection with the valid indices given. The first valid one becomes
            // current, is scrolled to, synced to the editor and announced. Invalid indices are
            // skipped.
            int Id;
            if (Indexes != null && Indexes.Count > 0)
            {
                bool push = false;
                // The selection is reset before adding, even if no index turns out to be valid.
                if (selectedThumbnails == null) selectedThumbnails = new List<int>();
                selectedThumbnails.Clear();
                UnselectThumbnails();
                foreach (int idx in Indexes)
                {
                    Id = idx;
                    if (thumbnailObjects == null) continue;
                    if (Id > -1 && Id < thumbnailObjects.Count)
                    {
                        thumbnailObjects[Id].Thumbnail.IsSelected = true;
                        if (!selectedThumbnails.Contains(Id))
                            selectedThumbnails.Add(Id);
                        // Only the first valid index scrolls and raises ThumbnailSelected; the
                        // rest are just highlighted.
                        if (!push)
                        {
                            currentThumbnailIndex = Id;
                            push = true;
                            ctlScrollViewer.ScrollToVerticalOffset(thumbnailObjects[Id].ThumbnailLocation.Y - spaceBetweenThumbnails);
                            ctlScrollViewer.ScrollToHorizontalOffset(thumbnailObjects[Id].ThumbnailLocation.X - spaceBetweenThumbnails);
                            if (imgEditComponent != null)
                            {
                                int num = (int)ReflectionHelper.GetPropertyValue(imgEditComponent, StringTable.Get(1711467714));
                                if (currentThumbnailIndex != num)
                                    ReflectionHelper.SetPropertyValue(imgEditComponent, StringTable.Get(1711467714), currentThumbnailIndex);
                            }
                            if (thumbnailSelected != null) thumbnailSelected(this, thumbnailObjects[Id]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inverts the thumbnail selection.
        /// </summary>
        public void InvertSelection()
        {
            // Selects every unselected index. With 5 items and 1 and 3 selected, it selects 0, 2
            // and 4; if all were selected, it clears the selection.
            if (thumbnailObjects != null && selectedThumbnails != null)
            {
                List<int> indx = new List<int>();
                for (int index = 0; index < thumbnailObjects.Count; index++)
                {
                    if (!selectedThumbnails.Contains(index))
                    {
                        indx.Add(index);
                    }
                }
                // When nothing is left unselected, inverting means clearing.
                if (indx.Count > 0)
                {
                    SelectThumbnails(indx);
                    return;
                }
                ClearSelection();
            }
        }

        /// <summary>
        /// Unselects all selected thumbnails.
        /// </summary>
        public void ClearSelection()
        {
            // Deselects everything and raises ThumbnailSelected with null, even when nothing was
            // selected.
            UnselectThumbnails();
            if (selectedThumbnails != null) selectedThumbnails.Clear();
            currentThumbnailIndex = -1;
            if (thumbnailSelected != null) thumbnailSelected(this, null);
        }

        /// <summary>
        /// Selects all thumbnails.
        /// </summary>
        public void SelectAll()
        {
            // Clearing first makes the inversion select every item.
            ClearSelection();
            InvertSelection();
        }

        /// <summary>
        /// Cancels rendering, stops the timer and drops queued pages. The pages keep their
        /// LoadState, so they are not requeued.
        /// </summary>
        internal void Stop()
        {
            if (imageThumbnails != null)
            {
                imageThumbnails.CancelLoading();
            }
            if (timer != null)
            {
                timer.Stop();
            }
            if (loadPages != null)
            {
                loadPages.Clear();
            }
        }

        /// <summary>
        /// Clears thumbnail collection and releases resources.
        /// </summary>
        public void Close()
        {
            // Closes a manager owned by this control, resets filters and flags, and clears the
            // thumbnails. Without a license it shows the registration code and the trial panel.
            try
            {
                if (imgEditComponent == null && imageManager.ICImage != null)
                    imageManager.Close();
                directoryFilter = string.Empty;
                imageLoadedByThumbnails = false;
                canLoadThumbnails = false;
                ClearThumbnails();
                if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains(StringTable.Get(1711468404)))
                {
                    Registration = LicenseInstance.CPUKeyCode;
                    // The display flag is reset, so the trial panel is drawn again even if it was
                    // shown before.
                    isTrialMessageDisplayed = false;
                    DisplayTrialInformation();
                }
            }
            catch (Exception ex)
            {
                if (errorOccurred != null)
                {
                    errorOccurred(this, StringTable.Get(1711467915), StringTable.Get(1711466894), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        #endregion

        /// <summary>
        /// License provider named by the class attribute. It sets the static ForDesign flag and
        /// returns a ThumbnailsLicense on every path that does not throw.
        /// </summary>
        internal sealed class ThumbnailsLicenseProvider : LicenseProvider
        {
            private LicenseContext context;
            private Type licensedType;
            private ApplicationSecurity security;

            public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
            {
                // Static, so this choice applies to every instance created after this call.
                ImgThumbnails.ForDesign = context.UsageMode != LicenseUsageMode.Runtime;
                string key = string.Empty;
                this.context = context;
                licensedType = type;
                // Only a runtime context outside the designer uses the saved key; all other cases
                // fall through to the design-time path below.
                if (context.UsageMode == LicenseUsageMode.Runtime)
                {
                    if (!Helper.IsInDesignMode)
                    {
                        key = context.GetSavedLicenseKey(type, null);
                        security = new ApplicationSecurity(this, key);
                        // A missing saved key or a failed start status gives a demo license, with
                        // an error dialog unless such dialogs are suppressed.
                        if (key == null || !security.StartStatus)
                        {
                            if (!LicenseInstance.ExDialogVisibility)
                            {
                                new LicenseErrorDialog(this) { ErrorDescription = StringTable.Get(1711468351) }.ShowDialog();
                            }
                            return new ThumbnailsLicense(security.GetDemoLicense());
                        }
                        // A licence read by the security object is used unless it is locked by
                        // file or is a demo product.
                        if (!security.LockedByFile && !security.IsDemoProduct)
                            key = security.ReadedLicense;
                        else
                            key = security.GetDemoLicense();
                        security.VerifyLicense();
                        // The runtime branch of ValidateLicense always returns true, so the chosen
                        // key is always saved to the context here.
                        if (ValidateLicense(LicenseUsageMode.Runtime))
                        {
                            context.SetSavedLicenseKey(type, key);
                        }
                        return new ThumbnailsLicense(key);
                    }
                }
                // Without a saved key, the security object starts from null. The chosen key is
                // then saved, either the read license or the demo one.
                security = new ApplicationSecurity(this, null);
                if (!security.StartStatus)
                {
                    new LicenseErrorDialog(this) { ErrorDescription = StringTable.Get(1711468351) }.ShowDialog();
                }
                if (ValidateLicense(LicenseUsageMode.Designtime))
                    key = security.ReadedLicense;
                else
                    key = security.GetDemoLicense();
                context.SetSavedLicenseKey(type, key);
                return new ThumbnailsLicense(key);
            }

            /// <summary>
            /// In design time, returns true only when the product string-table entry is among the
            /// licensed products, after showing dialogs for locked, unregistered or invalid states.
            /// The runtime check shows dialogs and always returns true.
            /// </summary>
            private bool ValidateLicense(LicenseUsageMode mode)
            {
                if (mode == LicenseUsageMode.Designtime)
                {
                    if (Array.IndexOf(security.Products, StringTable.Get(1711468404)) != -1)
                        return true;
                    // The lock dialog gets a title and description only for a subscription lock; a
                    // file lock shows it with empty texts.
                    if (security.LockedByFile || security.LockedBySub)
                    {
                        if (!LicenseInstance.ExDialogVisibility)
                        {
                            new LicenseExceptionDialog(this)
                            {
                                ErrorTitle = security.LockedBySub ? StringTable.Get(1711468376) : string.Empty,
                                ErrorDescription = security.LockedBySub ? StringTable.Get(1711468476) : string.Empty
                            }.ShowDialog();
                        }
                    }
                    // A non-empty CPU key code opens the registration dialog, whose exceptions are
                    // swallowed, and the design-time check then fails.
                    if (!string.IsNullOrEmpty(security.CPUKeyCode))
                    {
                        if (!LicenseInstance.RegDialogVisibility)
                        {
                            try
                            {
                                new RegistrationDialog(this) { Registration = security }.ShowDialog();
                            }
                            catch
                            {
                            }
                        }
                        return false;
                    }
                    if (!LicenseInstance.ExDialogVisibility)
                    {
                        try
                        {
                            new LicenseErrorDialog(this) { ErrorDescription = StringTable.Get(1711468154) }.ShowDialog();
                        }
                        catch
                        {
                        }
                    }
                    return false;
                }
                // In the runtime check, the lock dialog is also suppressed while a debugger is
                // attached.
                if (security.LockedByFile || security.LockedBySub)
                {
                    if (!LicenseInstance.ExDialogVisibility && !Debugger.IsAttached)
                    {
                        new LicenseExceptionDialog(this)
                        {
                            ErrorTitle = security.LockedBySub ? StringTable.Get(1711468376) : string.Empty,
                            ErrorDescription = security.LockedBySub ? StringTable.Get(1711468476) : string.Empty
                        }.ShowDialog();
                    }
                }
                else if (Array.IndexOf(security.Products, StringTable.Get(1711468404)) == -1 && !LicenseInstance.RegDialogVisibility)
                {
                    new RunTimeRegistrationDialog(this) { IsMethodCall = false }.ShowDialog();
                }
                return true;
            }
        }

        /// <summary>
        /// License that only carries a key string. Its Dispose holds nothing to release.
        /// </summary>
        internal sealed class ThumbnailsLicense : License
        {
            private string licenseKey = string.Empty;

            internal ThumbnailsLicense(string key)
            {
                licenseKey = key;
            }

            public override string LicenseKey
            {
                get { return licenseKey; }
            }

            public override void Dispose()
            {
            }
        }

        /// <summary>
        /// Signature used by every catch block: the sender, two names taken from the string table,
        /// and the exception message.
        /// </summary>
        public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);
        public delegate void MouseLeftButtonDownHandler(object sender, MouseEventArgs e);
        public delegate void ThumbnailDoubleClickHandler(object sender, ThumbnailObject ImageThumbnail);
        /// <summary>
        /// The drop object is null when the drag ended outside any other thumbnail.
        /// </summary>
        public delegate void ThumbnailDragFinishedHandler(object sender, ThumbnailObject DragImageThumbnail, ThumbnailObject DropImageThumbnail);
        public delegate void ThumbnailDragStartedHandler(object sender, ThumbnailObject ImageThumbnail);
        public delegate void ThumbnailLoadedHandler(object sender, ThumbnailObject ImageThumbnail);
        public delegate void ThumbnailMouseEnterHandler(object sender, ThumbnailObject ImageThumbnail);
        public delegate void ThumbnailMouseLeaveHandler(object sender, ThumbnailObject ImageThumbnail);
        public delegate void ThumbnailMouseLeftButtonDownHandler(object sender, ThumbnailObject ImageThumbnail);
        public delegate void ThumbnailMouseRightButtonDownHandler(object sender, ThumbnailObject ImageThumbnail);
        public delegate void ThumbnailSelectedHandler(object sender, ThumbnailObject ImageThumbnail);
    }
}
