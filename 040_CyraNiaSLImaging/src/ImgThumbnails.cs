/*
 * Shows one thumbnail per page of an image in a scrollable grid and gets the thumbnail bitmaps
 * from a server over a push message channel. That channel is either the control's own or one
 * shared with an attached ImgEdit. Loading an image sends a first request, and the reply carrying
 * the page count rebuilds the thumbnail list, which layout then arranges in columns or rows.
 * Scrolling and resizing queue newly visible pages in m_intViewedPages, and a DispatcherTimer
 * sends one range request at a time, gated by m_blnTimer until that batch's last reply arrives.
 * Every outgoing message carries m_scSecurityValues, which the licensing path started in the
 * constructor fills in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using CyraNia.Environment;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Contracts;
using CyraNia.LicenseConnection;
using CyraNia.SL.Imaging.Messages;
using CyraNia.SL.Utilities;

using Message = System.ServiceModel.Channels.Message;
using MessageVersion = System.ServiceModel.Channels.MessageVersion;

namespace CyraNia.SL.Imaging
{
	/// <summary>
	/// Holds a Thumbnail element for every page plus a drag overlay, and may own a push receiver
	/// and processor. Owners should call Dispose when the control is removed so these are released
	/// and the event subscriptions to the editor and timer are dropped. A second Dispose call does
	/// nothing.
	/// </summary>
	public class ImgThumbnails : Control, IDisposable
	{
		#region Private Variables

		/// <summary>
		/// Template parts looked up in OnApplyTemplate. They stay null until the template has been
		/// applied, so layout and scrolling code must not run before then.
		/// </summary>
		private Border m_brdSLMainContainer = null;
		private ScrollViewer m_svwThumbnails = null;
		private Grid m_grdThumbnails = null;

        /// <summary>
        /// Spacing in pixels. It is the margin before the first thumb, the gap between thumbs, and
        /// the offset kept above and to the left of a thumb when it is scrolled into view.
        /// </summary>
        private double m_dblThumbnailSpacing = 20;
        /// <summary>
        /// Displayed thumbnail size. It is also sent to the server, cast to int, as the pixel size
        /// of the thumbnail bitmaps to render.
        /// </summary>
        private Size m_szThumbnailSize = new Size(100, 150);

        /// <summary>
        /// Attached editor. When it is set, the control follows the editor's page and image events
        /// and can reuse the editor's push processor and receiver instead of its own.
        /// </summary>
        private ImgEdit m_icImageControl = null;
        /// <summary>
        /// Stream read once by the parameterless LoadThumbnails and then closed and set to null, so
        /// a second call without a new stream does not reread it.
        /// </summary>
        private FileStream m_fsImageFileStream;
        /// <summary>
        /// Endpoint used only when this control creates its own PushDataReceiver. Changing it has
        /// no effect on a receiver that is already running.
        /// </summary>
        private string m_strWebServiceURL = string.Empty;
        private string m_strServerFilesFolder;
        private string m_strLastErrorMessage;

        /// <summary>
        /// True while the push channel is considered usable. Requests are sent only while this is
        /// true and a receiver exists, and a connection error or end sets it back to false.
        /// </summary>
        private bool m_blnMessagesAccessEnabled;
        /// <summary>
        /// True when m_pdpProcessor was created here rather than taken from the editor's connection
        /// manager. Only a local processor is disposed when the connection is torn down.
        /// </summary>
        private bool m_blnLocalProcessor = true;
        private PushDataReceiver m_pdrReceiver;
        private PushDataProcessor m_pdpProcessor;

		/// <summary>
		/// One ThumbnailObject per page, where the list index equals the page index and the
		/// Thumbnail's ThumbnailIndex. f_pvGenerateThumbnails rebuilds it and
		/// f_pvRemoveThumbsEventsHandlers empties it.
		/// </summary>
		private List<ThumbnailObject> m_icSLThumbnails;
		/// <summary>
		/// Indices of the selected thumbs. A click with Ctrl or Shift adds to it, a plain click
		/// reduces it to one entry, and a new list replaces it each time thumbnails are generated.
		/// </summary>
		private List<int> m_intSelected;
		/// <summary>
		/// Pages that have become visible but whose images have not yet been applied. The list is
		/// kept sorted, and its first and last entries bound the next range request.
		/// </summary>
		private List<int> m_intViewedPages;
		/// <summary>
		/// Pages whose images arrived during the current batch. When the batch ends they are
		/// removed from m_intViewedPages and this list is emptied.
		/// </summary>
		private List<int> m_intLoaded;

		/// <summary>
		/// Set only while a thumbnail click is being handled, so that f_pvUpdateSelectedThumbnail
		/// does not scroll the view away from the thumb the user just clicked.
		/// </summary>
		private bool m_blnThumbnailPressed;
		/// <summary>
		/// Set when a drag starts and cleared on mouse up. The ghost thumbnail follows the pointer
		/// only while it is set.
		/// </summary>
		private bool m_blnIsDragOperation;
		/// <summary>
		/// Result of the last f_pvPdrStartConn. While true, the thumbnails come from the editor's
		/// already open image, so a page-count reply does not rebuild them.
		/// </summary>
		private bool m_blnServerFilePath;
		private bool m_blnDisposeAlreadyCalled;

		/// <summary>
		/// Index of the primary selected thumb, or -1 for none. f_pvRemoveThumbsEventsHandlers
		/// resets it to -1, which the first thumbnail reply uses to choose an initial selection.
		/// </summary>
		private int m_intSelectedThumb = -1;
		/// <summary>
		/// Column count of the last vertical layout, or row count of the last horizontal one. A
		/// relayout happens only when the newly computed count differs. It starts at 1 because
		/// f_pvGenerateThumbnails first stacks the thumbs in a single column or row.
		/// </summary>
		private int m_intLastColumns = 1;
		/// <summary>
		/// Page count of the loaded image. It comes from the server's first reply or from the
		/// editor, and it sets how many thumbs f_pvGenerateThumbnails creates.
		/// </summary>
		private int m_intPageCount;
		/// <summary>
		/// Added to the zero-based page index to form caption numbers. With 1, the first page shows
		/// 1.
		/// </summary>
		private int m_intCaptionStartNumber;

        /// <summary>
        /// Request gate. It is true when no thumbnail batch is outstanding, so a timer tick may
        /// send a new range request. Sending sets it to false, and a batch's last reply or a server
        /// exception sets it back to true.
        /// </summary>
        private bool m_blnTimer;
        private DisplayLayout m_UserControlLayout;
        /// <summary>
        /// Polls the pending page list and sends range requests. It is started when visible pages
        /// are queued and stopped once nothing is pending and no batch is outstanding.
        /// </summary>
        private DispatcherTimer m_tmrDispatcher;

        /// <summary>
        /// Overlay canvas inside the thumbnail grid that hosts the drag ghost. It is re-added after
        /// the grid is cleared, so it stays in the grid across regenerations.
        /// </summary>
        private Canvas m_cnvThumbOperation = null;
        /// <summary>
        /// Half-transparent copy of the dragged thumb that follows the pointer. It exists only
        /// between drag start and mouse up.
        /// </summary>
        private Thumbnail m_imgDragThumbnail = null;
        /// <summary>
        /// Pointer position relative to the thumbnail grid. During a drag it is shifted so that it
        /// holds the ghost's top-left corner.
        /// </summary>
        private Point m_pntResetCoordinate = new Point(0.0, 0.0);
        /// <summary>
        /// Thumb currently highlighted as the drop target, or -1. Mouse up reports it as the drop
        /// thumbnail.
        /// </summary>
        private int m_intMouseSelectedIndex = -1;

        /// <summary>
        /// These appearance values are copied into each Thumbnail when f_pvGenerateThumbnails
        /// creates it. Changing them later affects only thumbs built afterwards.
        /// </summary>
        private Color m_clThumbSelectionBorderColor = Colors.Black;
        private Color m_clThumbBorderColor = Colors.Black;
        private Color m_clThumbBackground = Colors.LightGray;
        private Thickness m_thkThumbSelectionThickness = new Thickness(2, 2, 2, 2);
        private Color m_clThumbHighlightColor = Colors.White;
        private Color m_clThumbCaptionForeground = Colors.Black;

        /// <summary>
        /// Sent with every thumbnail request so the server can draw page annotations into the
        /// bitmaps.
        /// </summary>
        private bool m_blnDrawAnnotations;
        private bool m_blnShowCaptionNumbers = true;
        private string m_strThumbDefaultCaptionText = string.Empty;

        /// <summary>
        /// Attached property bound to the scroll viewer's VerticalOffset. Its change callback, not
        /// its value, is what matters: every vertical scroll calls f_pvVisibilityChanged.
        /// </summary>
        private static readonly DependencyProperty OwnerVerticalScrollProperty = DependencyProperty.RegisterAttached("OwnerVerticalScrollViewer", typeof(object), typeof(ScrollViewer), new PropertyMetadata(new PropertyChangedCallback(f_pvOwnerScrollChanged)));
        /// <summary>
        /// Same mechanism for HorizontalOffset, so horizontal scrolling also queues newly visible
        /// pages.
        /// </summary>
        private static readonly DependencyProperty OwnerHorizontalScrollProperty = DependencyProperty.RegisterAttached("OwnerHorizontalScrollViewer", typeof(object), typeof(ScrollViewer), new PropertyMetadata(new PropertyChangedCallback(f_pvOwnerScrollChanged)));

        #region Reset Security

        /// <summary>
        /// Security data attached to every message sent to the server. The licensing path fills it,
        /// and the sending methods do not go on until it is non-null.
        /// </summary>
        private ICSecurityValues m_scSecurityValues = null;
        /// <summary>
        /// License client. It is created only when a debugger is attached and is signed out in
        /// Dispose.
        /// </summary>
        private LicenseConnection.Client m_LicenseClient;
        /// <summary>
        /// Random identifier for this instance. It is used as CallingIdentifier unless an attached
        /// editor supplies its own connection identifier before a request.
        /// </summary>
        private string m_strLicenseClientUserID;
        /// <summary>
        /// True once the license watermark has been added to the grid. While it is true, viewport
        /// resizes skip the relayout, and f_pvGenerateThumbnails sets it back to false.
        /// </summary>
        private bool m_msgLicenseVerificationMessage;

        #endregion

        #endregion

        #region Constructors and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ImgThumbnails"/> class.
        /// </summary>
        public ImgThumbnails()
		{
			// Makes the control look up its default template by this type.
			DefaultStyleKey = typeof(ImgThumbnails);
            // Timer and processor setup waits for Loaded.
            Loaded += new RoutedEventHandler(this.ImgThumbnails_Loaded);

            // Registered with handledEventsToo set to true, so the press position is recorded even
            // when a Thumbnail marks the mouse event as handled.
            this.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.ImgThumbnails_MouseLeftButtonDown), true);
            this.MouseMove += new MouseEventHandler(this.ImgThumbnails_MouseMove);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(this.ImgThumbnails_MouseLeftButtonUp);
            // The identifier must exist before licensing starts, because
            // _ICInitializeSecurityValues copies it into the security values.
            this.m_strLicenseClientUserID = Guid.NewGuid().ToString();
			_ICInitializeLicensing();
        }

        /// <summary>
        /// Loaded can fire more than once. The timer is created only the first time, but
        /// m_intLoaded is replaced on every load and processor initialization runs again.
        /// </summary>
        protected void ImgThumbnails_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.m_tmrDispatcher == null)
            {
                this.m_tmrDispatcher = new DispatcherTimer();
                this.m_tmrDispatcher.Tick += new EventHandler(this.f_pvViewPages);
                // The TimeSpan constructor takes ticks of 100 nanoseconds, so the interval is 500
                // ticks.
                this.m_tmrDispatcher.Interval = new TimeSpan(500L);
            }
            this.m_intLoaded = new List<int>();
            // With no editor attached yet, this creates a local processor and subscribes to its
            // connection and data events.
            this.f_pvInitializeProcessor();
        }

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code
		/// or internal processes (such as a rebuilding layout pass) call
		/// <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />.
		/// In simplest terms, this means the method is called just before a UI element
		/// displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// PART_SLMainContainer container
			if ((m_brdSLMainContainer = GetTemplateChild("PART_SLMainContainer") as Border) == null)
				throw (new Exception("Unable to initialize PART_SLMainContainer."));

			// PART_svwThumbnails container
			if ((m_svwThumbnails = GetTemplateChild("PART_svwThumbnails") as ScrollViewer) == null)
				throw (new Exception("Unable to initialize PART_svwThumbnails."));

			// PART_Thumbnails container
			if ((m_grdThumbnails = GetTemplateChild("PART_Thumbnails") as Grid) == null)
				throw (new Exception("Unable to initialize PART_Thumbnails."));

            // The overlay is zero-sized and aligned top-left. Its children are still drawn at
            // their Canvas coordinates, so the ghost can move anywhere over the grid.
            if (m_grdThumbnails != null)
            {
                this.m_cnvThumbOperation = new Canvas();
                this.m_cnvThumbOperation.HorizontalAlignment = HorizontalAlignment.Left;
                this.m_cnvThumbOperation.VerticalAlignment = VerticalAlignment.Top;
                this.m_cnvThumbOperation.Background = Helper.GetSolidColorFromHex("#11FFFFFF");
                this.m_cnvThumbOperation.Width = 0;
                this.m_cnvThumbOperation.Height = 0;
                this.m_grdThumbnails.Children.Add(this.m_cnvThumbOperation);
            }

            if (this.m_svwThumbnails != null)
            {
                // A size change of the viewport can change the column or row count, so the thumbs
                // are laid out again.
                this.m_svwThumbnails.SizeChanged += new SizeChangedEventHandler(ThumbnailsViewer_SizeChanged);
            }

            // The binding pushes every VerticalOffset change of the scroll viewer into the
            // attached property, which fires f_pvOwnerScrollChanged.
            Binding vbndThumbLargeChangeSize = new Binding("VerticalOffset") {Source = m_svwThumbnails};
            SetBinding(OwnerVerticalScrollProperty, vbndThumbLargeChangeSize);

            Binding hbndThumbLargeChangeSize = new Binding("HorizontalOffset") { Source = m_svwThumbnails };
            SetBinding(OwnerHorizontalScrollProperty, hbndThumbLargeChangeSize);
		}

        /// <summary>
        /// Static callback required by the property metadata. It forwards to the instance so that
        /// newly visible thumbs are queued.
        /// </summary>
        private static void f_pvOwnerScrollChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ImgThumbnails).f_pvVisibilityChanged();
        }

		#endregion

		#region Events

		// ConnectionStatusChanged
        /// <summary>
        /// Occurs every changed connection status.
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Occurs every changed connection status.")]
        public event ConnectionStatusChangedEventHandler ConnectionStatusChanged;
        /// <summary>
        /// ServiceStatus follows this control's own connection: Connecting when a receiver starts,
        /// Connected when the processor reports start, ConnectionPing on pings, ConnectionError on
        /// receiver errors, and NotConnected on end or close.
        /// </summary>
        public delegate void ConnectionStatusChangedEventHandler(object sender, ICConnectionStatus ServiceStatus);
        public enum ICConnectionStatus
        {
            NotConnected,
            Connecting,
            Connected,
            ConnectionPing,
            ConnectionError
        }

        /// <summary>
        /// Vertical fills each row with as many thumbs as fit across the viewport and grows
        /// downward. Horizontal lays thumbs left to right and wraps into a set number of rows.
        /// </summary>
        public enum DisplayLayout
        {
            Vertical,
            Horizontal
        }

        // ThumbnailLoaded
        /// <summary>
        /// Occurs every time the thumbnail is loaded.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the thumbnail is loaded.")]
        public event ThumbnailLoadedHandler ThumbnailLoaded;
        /// <summary>
        /// Raised after each thumbnail bitmap from the server has been applied to its thumb.
        /// </summary>
        public delegate void ThumbnailLoadedHandler(object sender, ThumbnailObject ImageThumbnail);

        // ThumbnailSelected
        /// <summary>
        /// Occurs every time the thumbnail is selected.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the thumbnail is selected.")]
        public event ThumbnailSelectedHandler ThumbnailSelected;
        /// <summary>
        /// Raised for a plain click that selects a thumb, and when a plain press reduces a multiple
        /// selection to one thumb.
        /// </summary>
        public delegate void ThumbnailSelectedHandler(object sender, ThumbnailObject ImageThumbnail);

        // ThumbnailDoubleClick
        /// <summary>
        /// Occurs every time the thumbnail is double clicked.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the thumbnail is double clicked.")]
        public event ThumbnailDoubleClickHandler ThumbnailDoubleClick;
        public delegate void ThumbnailDoubleClickHandler(object sender, ThumbnailObject ImageThumbnail);

        // ThumbnailMouseLeftButtonDown
        /// <summary>
        /// Occurs every time the mouse left button is pressed inside the thumbnail.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the mouse left button is pressed inside the thumbnail.")]
        public event ThumbnailMouseLeftButtonDownHandler ThumbnailMouseLeftButtonDown;
        public delegate void ThumbnailMouseLeftButtonDownHandler(object sender, ThumbnailObject ImageThumbnail);

        // ThumbnailDragStarted
        /// <summary>
        /// Occurs every time the thumbnail drag is started.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the thumbnail drag is started.")]
        public event ThumbnailDragStartedHandler ThumbnailDragStarted;
        /// <summary>
        /// Raised once a drag begins, after the ghost has been created, with the dragged thumb's
        /// object.
        /// </summary>
        public delegate void ThumbnailDragStartedHandler(object sender, ThumbnailObject ImageThumbnail);

        // ThumbnailDragFinished
        /// <summary>
        /// Occurs every time the thumbnail drag is finished.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time the thumbnail drag is finished.")]
        public event ThumbnailDragFinishedHandler ThumbnailDragFinished;
        /// <summary>
        /// DropImageThumbnail is null when the button is released outside any thumb other than the
        /// selected one.
        /// </summary>
        public delegate void ThumbnailDragFinishedHandler(object sender, ThumbnailObject DragImageThumbnail, ThumbnailObject DropImageThumbnail);

        // WorkingStarted
        /// <summary>
        /// Occurs in every start process long work.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs in every start process long work.")]
        public event WorkingStartedEventHandler WorkingStarted;
        /// <summary>
        /// Raised after a thumbnail request has been sent or a receiver carrying one has started.
        /// </summary>
        public delegate void WorkingStartedEventHandler(object sender);

        // WorkingProgress
        /// <summary>
        /// Occurs in every processed item long work.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs in every processed item long work.")]
        public event WorkingProgressEventHandler WorkingProgress;
        /// <summary>
        /// Total and Value are the server's TotalThumbnails and ThumbnailOffset of the reply just
        /// applied, so Value counts from 0 to Total minus 1.
        /// </summary>
        public delegate void WorkingProgressEventHandler(object sender, int Total, int Value);

        // WorkingFinished
        /// <summary>
        /// Occurs in every finished process long work.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs in every finished process long work.")]
        public event WorkingFinishedEventHandler WorkingFinished;
        /// <summary>
        /// Raised when a batch's last thumbnail arrives or when the server reports an exception for
        /// this control.
        /// </summary>
        public delegate void WorkingFinishedEventHandler(object sender);

        // ErrorOccurred
        /// <summary>
        /// Occurs every time one error is raised.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Occurs every time one error is raised.")]
        public event ErrorOccurredEventHandler ErrorOccurred;
        /// <summary>
        /// ControlName is always "ImgThumbnails" here. LastError is updated only inside the same
        /// check as this event, so it stays unchanged when no handler is subscribed.
        /// </summary>
        public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);

		#endregion

		#region Methods
        #region Privates
        #region Properties

        private object f_pvGetOwnerVerticalScroll()
        {
            return GetValue(OwnerVerticalScrollProperty);
        }

        private void f_pvSetOwnerVerticalScroll(object Value)
        {
            SetValue(OwnerVerticalScrollProperty, Value);
        }

        private object f_pvGetOwnerHorizontalScroll()
        {
            return GetValue(OwnerHorizontalScrollProperty);
        }

        private void f_pvSetOwnerHorizontalScroll(object Value)
        {
            SetValue(OwnerHorizontalScrollProperty, Value);
        }

        #endregion

        #region Thumbnails Events

        #region f_Thumbnail_MouseLeftButtonDown
        /// <summary>
        /// Handles a left press on a thumb. With exactly Ctrl or exactly Shift held, the thumb is
        /// added to the selection without changing the primary selection. Otherwise the selection
        /// becomes this thumb alone, the other thumbs are deselected, the editor is moved to this
        /// page and ThumbnailSelected is raised.
        /// </summary>
        private void f_pvThumbnail_MouseLeftButtonDown(object sender)
        {
            Thumbnail imgThumb = sender as Thumbnail;
            // Keeps SelectedThumbnail below from scrolling, so the clicked thumb stays under the
            // pointer. It is cleared at the end of the method.
            this.m_blnThumbnailPressed = true;
            this.m_intSelectedThumb = imgThumb.ThumbnailIndex;
            ModifierKeys mdfmModifierKey = Keyboard.Modifiers;
            // The comparison is exact equality, so pressing Ctrl and Shift together is treated as
            // a plain click.
            if (mdfmModifierKey == ModifierKeys.Control || mdfmModifierKey == ModifierKeys.Shift)
            {
                m_intSelected.Add(imgThumb.ThumbnailIndex);
            }
            else
            {
                m_intSelected.Clear();
                m_intSelected.Add(this.m_intSelectedThumb);

                // The primary index is already updated, so the setter below finds no different
                // previous thumb to deselect. This call does that work for every other thumb.
                this.f_DeselectAllItemsExceptFor(this.m_intSelectedThumb);

                if (this.m_icImageControl != null && this.m_icImageControl.ICActualImage != null &&
                    this.m_icImageControl.ICActualImage.ImagePages.Count >= this.m_intSelectedThumb &&
                    !this.m_icImageControl.ICActualImage.ImagePages[this.m_intSelectedThumb].ImagePageLoaded)
                {
                    // Puts the thumb into its loading state while the editor's page image is not
                    // yet loaded.
                    imgThumb.ThumbnailObject.Thumbnail.ThumbnailLoading();
                }

                // Goes through the property so the thumb is marked selected and the selection list
                // is reset. Scrolling is suppressed by the pressed flag.
                SelectedThumbnail = this.m_intSelectedThumb;

                // The editor page is set only when it differs, so clicking the page already shown
                // does not navigate again.
                if (this.m_icImageControl != null && this.m_intSelectedThumb != m_icImageControl.Page)
                {
                    this.m_icImageControl.Page = this.m_intSelectedThumb;
                }

                if (this.ThumbnailSelected != null)
                {
                    this.ThumbnailSelected(this, imgThumb.ThumbnailObject);
                }
            }
            this.m_blnThumbnailPressed = false;
        }
        #endregion

        #region  f_Thumbnail_MouseDown
        /// <summary>
        /// Second press handler. With Ctrl or Shift it removes the thumb from the selection list.
        /// Without them, a multiple selection is reduced to the pressed thumb; for example, with
        /// [2, 5, 7] selected, pressing 5 deselects 2 and 7, raises ThumbnailSelected for 5 and
        /// leaves [5].
        /// </summary>
        private void f_pvThumbnail_MouseDown(object sender)
        {
            Thumbnail imgThumb = sender as Thumbnail;
            ModifierKeys mdfmModifierKey = Keyboard.Modifiers;
            if (mdfmModifierKey == ModifierKeys.Control || mdfmModifierKey == ModifierKeys.Shift)
            {
                // Only the list entry is removed. The thumb's own selected look is not changed
                // here.
                if (this.m_intSelected.Count > 0)
                    m_intSelected.Remove(imgThumb.ThumbnailIndex);
            }
            else
            {
                if (m_intSelected.Count > 1)
                {
                    this.m_intSelectedThumb = -1;
                    for (int i = 0; i < m_intSelected.Count; i++)
                    {
                        if (m_intSelected[i] != imgThumb.ThumbnailIndex)
                        {
                            this.m_icSLThumbnails[m_intSelected[i]].Thumbnail.ThumbnailIsSelected = false;
                        }
                        else
                        {
                            this.m_intSelectedThumb = m_intSelected[i];
                        }
                    }
                    // If the pressed thumb was not part of the selection, it becomes the primary
                    // selection anyway.
                    if (this.m_intSelectedThumb == -1)
                        this.m_intSelectedThumb = imgThumb.ThumbnailIndex;

                    if (this.ThumbnailSelected != null)
                    {
                        this.ThumbnailSelected(this, this.m_icSLThumbnails[this.m_intSelectedThumb]);
                    }
                }
                // Runs for single selections too, re-marking the primary thumb and resetting the
                // list to just that index.
                this.m_icSLThumbnails[this.m_intSelectedThumb].Thumbnail.ThumbnailIsSelected = true;
                m_intSelected.Clear();
                m_intSelected.Add(this.m_intSelectedThumb);
            }
        }
        #endregion

        #region f_Thumbnail_DoubleClick
        /// <summary>
        /// Forwards a thumb double-click to ThumbnailDoubleClick with the thumb's object.
        /// </summary>
        private void f_pvThumbnail_DoubleClick(object sender)
        {
            Thumbnail imgThumb = sender as Thumbnail;
            if (this.ThumbnailDoubleClick != null)
            {
                this.ThumbnailDoubleClick(this, imgThumb.ThumbnailObject);
            }
        }
        #endregion

        #region f_Thumbnail_MouseLeftButtonDrag

        /// <summary>
        /// Starts a drag. It turns the recorded press point into the ghost's top-left corner and
        /// creates the ghost there. With a 100 by 150 thumb and a press at (300, 400), the ghost is
        /// placed at (250, 334), since (150 - 18) / 2 = 66.
        /// </summary>
        private void f_pvThumbnail_MouseLeftButtonDrag(object sender)
        {
            Thumbnail imgThumb = null;
            this.m_blnIsDragOperation = true;
            imgThumb = sender as Thumbnail;
            this.m_pntResetCoordinate.X = this.m_pntResetCoordinate.X - (this.m_szThumbnailSize.Width / 2);
            this.m_pntResetCoordinate.Y = this.m_pntResetCoordinate.Y - ((this.m_szThumbnailSize.Height - 18) / 2);
            // The ghost has to exist before ThumbnailDragStarted is raised, so handlers see a drag
            // in progress.
            this.f_pvCreateDragThumbnail(imgThumb);
            if (this.ThumbnailDragStarted != null)
            {
                this.ThumbnailDragStarted(this, this.m_icSLThumbnails[imgThumb.ThumbnailIndex]);
            }
        }
        #endregion

        #region f_Thumbnail_MouseLeftButtonPressed

        /// <summary>
        /// Raised by the thumb's ThumbnailDrop event and surfaced as ThumbnailMouseLeftButtonDown
        /// with the thumb's object.
        /// </summary>
        private void f_pvThumbnail_MouseLeftButtonPressed(object sender)
        {
            Thumbnail imgThumb = sender as Thumbnail;
            if (this.ThumbnailMouseLeftButtonDown != null)
            {
                this.ThumbnailMouseLeftButtonDown(this, imgThumb.ThumbnailObject);
            }
        }
        #endregion

        #region ImgThumbnails_MouseLeftButtonDown
        /// <summary>
        /// Records every left press relative to the grid. A drag starting afterwards uses this
        /// point as its origin.
        /// </summary>
        private void ImgThumbnails_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            this.m_pntResetCoordinate = e.GetPosition(this.m_grdThumbnails);
        }
        #endregion

        #region ImgThumbnails_MouseMove
        /// <summary>
        /// While dragging, moves the ghost with the pointer and highlights the thumb under it as
        /// the drop target. The target index also drives the value that mouse up reports.
        /// </summary>
        private void ImgThumbnails_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_blnIsDragOperation && this.m_imgDragThumbnail != null)
            {
                Point pntActual = e.GetPosition(this.m_grdThumbnails);
                // Uses the same offsets as drag start. The pointer at (500, 700) puts the ghost's
                // corner at (450, 634) for a 100 by 150 thumb.
                this.m_pntResetCoordinate.X = pntActual.X - (this.m_szThumbnailSize.Width / 2);
                Point pntThumb = e.GetPosition(this.m_grdThumbnails);
                this.m_pntResetCoordinate.Y = pntThumb.Y - ((this.m_szThumbnailSize.Height - 18) / 2);
                Canvas.SetLeft(this.m_imgDragThumbnail, this.m_pntResetCoordinate.X);
                Canvas.SetTop(this.m_imgDragThumbnail, this.m_pntResetCoordinate.Y);
                Point pntReset = e.GetPosition(this.m_grdThumbnails);
                // Hit testing uses the raw pointer position, not the shifted ghost corner, and
                // returns -1 over empty space or over the primary selected thumb.
                int intActualDropIndex = this.f_intActualImagePageIndex(new Point(pntReset.X, pntReset.Y));
                if (intActualDropIndex != -1)
                {
                    this.m_icSLThumbnails[intActualDropIndex].Thumbnail.ThumbnailIsHighlighted = true;
                    this.m_intMouseSelectedIndex = intActualDropIndex;
                }
                else
                {
                    // Leaving all targets clears the highlight of the last one and resets the drop
                    // index.
                    if (this.m_intMouseSelectedIndex != -1)
                        this.m_icSLThumbnails[this.m_intMouseSelectedIndex].Thumbnail.ThumbnailIsHighlighted = false;
                    this.m_intMouseSelectedIndex = -1;
                }
            }
        }
        #endregion

        #region ImgThumbnails_MouseLeftButtonUp
        /// <summary>
        /// Ends any drag. The finish event is raised while the ghost still exists, because its
        /// ThumbnailIndex identifies the dragged thumb, and only then are the highlight, the
        /// overlay and the ghost cleared.
        /// </summary>
        private void ImgThumbnails_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Cleared first, so mouse moves that arrive while the handlers run no longer move the
            // ghost.
            this.m_blnIsDragOperation = false;
            if (this.m_imgDragThumbnail != null)
            {
                if (this.ThumbnailDragFinished != null)
                {
                    if (this.m_intMouseSelectedIndex != -1)
                    {
                        this.ThumbnailDragFinished(this, this.m_icSLThumbnails[this.m_imgDragThumbnail.ThumbnailIndex], this.m_icSLThumbnails[this.m_intMouseSelectedIndex]);
                    }
                    else
                    {
                        this.ThumbnailDragFinished(this, this.m_icSLThumbnails[this.m_imgDragThumbnail.ThumbnailIndex], null);
                    }
                }
            }
            if (this.m_intMouseSelectedIndex != -1)
                this.m_icSLThumbnails[this.m_intMouseSelectedIndex].Thumbnail.ThumbnailIsHighlighted = false;
            this.m_intMouseSelectedIndex = -1;
            // Removes the ghost from the visual tree before it is disposed.
            this.m_cnvThumbOperation.Children.Clear();
            if (this.m_imgDragThumbnail != null)
            {
                this.m_imgDragThumbnail.Dispose();
                this.m_imgDragThumbnail = null;
            }
        }
        #endregion

        #endregion

        #region Viewer Events

        #region ThumbnailsViewer_SizeChanged
        /// <summary>
        /// Lays the thumbs out for the new viewport and queues any thumbs that became visible. Both
        /// are skipped while the license watermark is displayed.
        /// </summary>
        private void ThumbnailsViewer_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (this.m_msgLicenseVerificationMessage == false)
            {
				if (this.m_UserControlLayout == DisplayLayout.Vertical)
					this.f_pvGenerateThumbnailsVertical();
				else
					this.f_pvGenerateThumbnailsHorizontal();

                this.f_pvVisibilityChanged();
			}
		}
		#endregion

		/// <summary>
		/// Editor ImageChanged handler. It reloads the thumbnails for the new image and then marks
		/// the editor's SelectedPage as selected.
		/// </summary>
		private void f_pvSelectedIndex_Changed(object sender)
		{
			ImgEdit imgInstance = null;
			try
			{
				imgInstance = sender as ImgEdit;
                // Must come first, because rebuilding the thumbnails resets the selection. The
                // selection is applied afterwards.
                this.LoadThumbnails();

                this.m_intSelectedThumb = imgInstance.SelectedPage;
                this.m_icSLThumbnails[this.m_intSelectedThumb].Thumbnail.ThumbnailIsSelected = true;
			}
			catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, "ImgThumbnails", "f_SelectedIndex_Changed", ex.Message);
                    this.f_pvLastError(ex.Message);
				}
			}
		}

		/// <summary>
		/// Editor PageChanged handler. It asks the server to re-render the thumb of the editor's
		/// SelectedPage, which is used instead of the PageIndex argument, when that page has a
		/// thumb and messaging is enabled.
		/// </summary>
		private void f_pvPageChanged(object sender, int PageIndex)
        {
            ImgEdit _sender = null;
            try
            {
                _sender = sender as ImgEdit;
                if (this.m_icSLThumbnails != null)
                {
                    if (this.m_icSLThumbnails.Count > _sender.SelectedPage && this.m_blnMessagesAccessEnabled)
                    {
                        this.ImgThumbnailsRefresh(_sender.SelectedPage);
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "f_PageChanged", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Page change reported by the image itself. The named page is refreshed without the checks
        /// done in f_pvPageChanged.
        /// </summary>
        private void f_pvImagePageChanged(object sender, int PageIndex)
        {
            this.ImgThumbnailsRefresh(PageIndex);
        }

        /// <summary>
        /// Keeps the selection in step with the page the editor displays. Going through the setter
        /// also scrolls that thumb into view.
        /// </summary>
        private void f_pvPageDisplayed(object sender, int PageIndex)
		{
			if (this.SelectedThumbnail != PageIndex)
			{
				this.SelectedThumbnail = PageIndex;
			}
		}

		/// <summary>
		/// Editor ImageLoaded handler. It builds the thumbnails and selects the editor's current
		/// page.
		/// </summary>
		private void f_pvImageLoaded(object sender)
		{
			ImgEdit imgInstance = null;
			try
			{
				imgInstance = sender as ImgEdit;
				this.LoadThumbnails();
				SelectedThumbnail = imgInstance.Page;
			}
			catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, "ImgThumbnails", "f_ImageLoaded", ex.Message);
					this.f_pvLastError(ex.Message);
				}
			}
		}

		/// <summary>
		/// When the editor closes its image, all thumbs are removed. The connection stays open.
		/// </summary>
		private void f_pvImageClosed(object sender)
		{
			this.Close();
		}

		#endregion

        #region ThumbnailsViewer ConnectionPushEventHandler

        /// <summary>
        /// Only the editor reaching Connected matters. The processor is initialized again so the
        /// control can adopt the processor the editor now has.
        /// </summary>
        private void f_pvConnectionPushEventHandler(object sender, ImgEdit.ICConnectionStatus Status)
		{
			switch (Status)
			{
				case ImgEdit.ICConnectionStatus.Connected:
					this.f_pvInitializeProcessor();
					break;
			}
		}

		/// <summary>
		/// Messaging is disabled at once. The status event is queued to the control's dispatcher,
		/// so subscribers run on its UI thread.
		/// </summary>
		protected void Pusher_ConnectionError(string ErrorDescription)
        {
			this.m_blnMessagesAccessEnabled = false;

			this.Dispatcher.BeginInvoke(delegate
				{
                    if (this.ConnectionStatusChanged != null)
                    {
                        this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
                    }
				});
		}
		#endregion

        #region  ProcessorHandler

        #region ThumbnailsViewer ConnectionStarted
        /// <summary>
        /// Processor start handler. It checks whether the editor's connection can be shared,
        /// enables messaging, stores the server files folder and runs the license check, then
        /// raises Connected.
        /// </summary>
        protected void Processor_ConnectionStarted(MessageData obj)
        {
            // Besides its result, this call adopts the editor's receiver and sets
            // m_blnServerFilePath, which decides later whether a page-count reply rebuilds the
            // thumbs.
            this.f_pvPdrStartConn();
            this.m_blnMessagesAccessEnabled = true;
            this.f_pvServerFilesFolder(obj.FolderFilesPath);

            #region Reset Security

            try
            {
                // A license sent by the server is applied only when none is present yet.
                if (!LicenseInstance.LicensePresent && obj.SecurityValues != null && obj.SecurityValues.ClientLicense != null)
                    new ClientSecurity(this).GetInformation(obj.SecurityValues.ClientLicense);

                // Without a license for this product, the thumbs are removed. That teardown also
                // adds the watermark.
                if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains("CyraNia.SL.Imaging.ImgThumbnails"))
                {
                    this.f_pvRemoveThumbsEventsHandlers();
                }
            }
            catch { }

            #endregion

            if (ConnectionStatusChanged != null)
                ConnectionStatusChanged(this, ICConnectionStatus.Connected);
        }
        #endregion

        /// <summary>
        /// Processor end handler. It disables messaging, reports NotConnected and closes the
        /// receiver, which may be the editor's when it was adopted.
        /// </summary>
        protected void Processor_ConnectionEnded(object sender, EventArgs e)
        {
            m_blnMessagesAccessEnabled = false;

            if (this.ConnectionStatusChanged != null)
                this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);

            if ((this.m_pdrReceiver) != null)
            {
                this.m_pdrReceiver.Close();
            }
        }

        /// <summary>
        /// Relays a processor ping as a status change.
        /// </summary>
        protected void Processor_ConnectionPing(object sender, EventArgs e)
		{
			if (this.ConnectionStatusChanged != null)
			{
				this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionPing);
			}
		}

        #region ThumbnailsViewer ProcessInformationData
        /// <summary>
        /// Handles data from the server. Exception replies reset the request queue, and
        /// RequestedInformation replies deliver one thumbnail each, the first reply of an opened
        /// image also carrying the page count.
        /// </summary>
        protected void Processor_ProcessInformationData(MessageData obj)
		{
            switch (obj.ResponseInformationType)
            {
                case MessageData.InformationType.Exception:
                    // Only exceptions for this product or untagged ones are handled. The pending
                    // and loaded lists are cleared and the gate reopened, so later scrolls can
                    // request again.
                    if ((obj.ResponseProductType == MessageData.ProductType.ImageThumbnails) || obj.ResponseProductType == MessageData.ProductType.None)
                    {
                        if (this.m_intViewedPages != null)
                            this.m_intViewedPages.Clear();
                        this.m_intLoaded.Clear();
                        this.m_blnTimer = true;
                        if (this.ErrorOccurred != null)
                        {
                            this.ErrorOccurred(this, "ImgThumbnails", obj.ErrorMethodName, obj.ErrorMessage);
                        }
                        if (this.WorkingFinished != null)
                        {
                            this.WorkingFinished(this);
                        }
                    }
                    break;

                case MessageData.InformationType.RequestedInformation:
                    // The reply for item 0 of an OpenImage event carries the page count.
                    // Placeholders are rebuilt from it, unless the thumbs were built from the
                    // editor's image, where rebuilding would discard them.
                    if (obj.ImageThumbnailsValues.ThumbnailItem == 0 && obj.ImageEvent == MessageData.ImageEventType.OpenImage && !this.m_blnServerFilePath)
                    {
                        this.m_intPageCount = obj.ImageThumbnailsValues.ImageThumbnailsCount;
                        this.f_pvGenerateThumbnails();
                    }

                    // After a rebuild the selection index is -1, so the first reply selects the
                    // editor's current page, or page 0 when no editor is attached.
                    if (this.m_intSelectedThumb == -1)
                    {
                        if (this.m_icImageControl == null)
                        {
                            this.m_intSelectedThumb = 0;
                        }
                        else
                        {
                            this.m_intSelectedThumb = this.m_icImageControl.SelectedPage;
                        }

                        if (this.m_icSLThumbnails.Count > this.m_intSelectedThumb)
                            this.m_icSLThumbnails[this.m_intSelectedThumb].Thumbnail.ThumbnailIsSelected = true;
                    }

                    this.f_pvLoadCurrentThumb(obj.ImageThumbnailsValues.ThumbnailItem, obj.ImageThumbnailsValues.ThumbnailImage);

                    // Remembers this page so it can be removed from the pending list when the
                    // batch completes.
                    m_intLoaded.Add(obj.ImageThumbnailsValues.ThumbnailItem);

                    if (this.ThumbnailLoaded != null)
                    {
                        this.ThumbnailLoaded(this, this.m_icSLThumbnails[obj.ImageThumbnailsValues.ThumbnailItem]);
                    }

                    if (this.WorkingProgress != null)
                    {
                        this.WorkingProgress(this, obj.ImageThumbnailsValues.TotalThumbnails, obj.ImageThumbnailsValues.ThumbnailOffset);
                    }
                    // The batch ends when the offset reaches Total minus 1, so with 4 thumbnails
                    // the reply with offset 3 ends it, or when only one thumbnail was requested.
                    // Pages that became visible during the batch stay pending, and the next timer
                    // tick requests them.
                    if (obj.ImageThumbnailsValues.ThumbnailOffset == obj.ImageThumbnailsValues.TotalThumbnails - 1 || obj.ImageThumbnailsValues.TotalThumbnails == 1)
                    {
                        for (int i = 0; i < this.m_intLoaded.Count; i++)
                            this.m_intViewedPages.Remove(this.m_intLoaded[i]);
                        this.m_intLoaded.Clear();
                        this.m_blnTimer = true;
                        if (this.WorkingFinished != null)
                        {
                            this.WorkingFinished(this);
                        }
                    }
                    break;
            }
		}
        #endregion

        #endregion

        #region Methods

		#region f_UpdateSelectedImageThumbnailColor
		/// <summary>
		/// Marks the thumb selected, makes it the only entry in the selection list and, unless a
		/// click is being handled, scrolls it into view. A thumb at (20, 360) with spacing 20 gives
		/// a vertical offset of 340 and a horizontal offset of 0.
		/// </summary>
		private void f_pvUpdateSelectedThumbnail(int ThumbnailIndex)
		{
			// Indices past the end of the list are ignored, so a page number beyond the built
			// thumbs does nothing.
			if (this.m_icSLThumbnails != null && this.m_icSLThumbnails.Count > ThumbnailIndex)
			{
				this.m_icSLThumbnails[ThumbnailIndex].Thumbnail.ThumbnailIsSelected = true;
				this.m_intSelected.Clear();
				this.m_intSelected.Add(ThumbnailIndex);
                if (!this.m_blnThumbnailPressed)
                {
                    Point ip = this.m_icSLThumbnails[ThumbnailIndex].ThumbnailPoint;
                    this.m_svwThumbnails.ScrollToVerticalOffset(ip.Y - this.m_dblThumbnailSpacing);
                    ip = this.m_icSLThumbnails[ThumbnailIndex].ThumbnailPoint;
                    this.m_svwThumbnails.ScrollToHorizontalOffset(ip.X - this.m_dblThumbnailSpacing);
                }
            }
		}
		#endregion

		#region f_GenerateThumbnails
		/// <summary>
		/// Rebuilds all thumbs for m_intPageCount pages. It tears down the old ones, creates
		/// placeholders stacked in one column or one row, wires their events, lays them out for the
		/// viewport and queues the visible ones for image requests.
		/// </summary>
		private void f_pvGenerateThumbnails()
		{
            try
            {
                int intRow;
                // Closes the request gate during the rebuild, so a timer tick cannot send a range
                // request against a half-built list.
                this.m_blnTimer = false;
                double dblColumnSpacing = this.m_dblThumbnailSpacing;
                double dblRowSpacing = this.m_dblThumbnailSpacing;

                // A new list is created, not cleared, so a list obtained earlier through
                // SelectedThumbnails is no longer updated.
                this.m_intSelected = new List<int>();
                if (this.m_icSLThumbnails == null)
                    this.m_icSLThumbnails = new List<ThumbnailObject>();
                this.m_icSLThumbnails.Clear();
                // Disposes the old thumbs and resets selection, loaded pages, the gate and the
                // timer before the new thumbs are built.
                this.f_pvRemoveThumbsEventsHandlers();
                this.m_msgLicenseVerificationMessage = false;

                if (this.m_grdThumbnails == null)
                    return;

                // Empties the grid, including the overlay canvas and any watermark. The overlay is
                // added back after the thumbs.
                this.m_grdThumbnails.Children.Clear();

                // Each thumb is first placed by its Margin in one column (vertical) or one row
                // (horizontal). With spacing 20 and height 150, the vertical tops are 20, 190, 360
                // and so on.
                for (intRow = 0; intRow < this.m_intPageCount; intRow++)
                {
                    Thumbnail thumbImage = new Thumbnail();
                    thumbImage.ThumbnailOwner(this);

                    thumbImage.HorizontalAlignment = HorizontalAlignment.Left;
                    thumbImage.VerticalAlignment = VerticalAlignment.Top;
                    thumbImage.Width = this.m_szThumbnailSize.Width;
                    thumbImage.Height = this.m_szThumbnailSize.Height;

                    thumbImage.ThumbnailBorderBrush(new SolidColorBrush(this.m_clThumbHighlightColor));
                    thumbImage.BorderBrush = new SolidColorBrush(this.m_clThumbBorderColor);
                    thumbImage.ThumbnailBackground(new SolidColorBrush(this.m_clThumbBackground));
                    thumbImage.ThumbnailBorderThickness(this.m_thkThumbSelectionThickness);
                    thumbImage.ThumbnailBorderSelectedBrush(new SolidColorBrush(this.m_clThumbBorderColor));
                    thumbImage.ThumbnailSelectedBrush(new SolidColorBrush(this.m_clThumbSelectionBorderColor));
                    thumbImage.ThumbnailCaptionForeground(new SolidColorBrush(this.m_clThumbCaptionForeground));

                    thumbImage.Margin = new Thickness(dblColumnSpacing, dblRowSpacing, 0, 0);
                    thumbImage.ThumbnailIndex = intRow;

                    ThumbnailObject thumbObject = new ThumbnailObject(thumbImage, new Point(dblColumnSpacing, dblRowSpacing));
                    // With a start number of 1 and a caption text of "Page ", page 0 is captioned
                    // "Page 1". With numbers hidden, only the caption text remains.
                    string thumbNumberText = (this.m_intCaptionStartNumber + intRow).ToString();
                    if (!m_blnShowCaptionNumbers)
                        thumbNumberText = string.Empty;
                    thumbObject.ThumbnailCaption = this.m_strThumbDefaultCaptionText + thumbNumberText;

                    this.m_icSLThumbnails.Add(thumbObject);

                    // Back-reference so the thumb event handlers, which receive the Thumbnail as
                    // sender, can reach its ThumbnailObject.
                    this.m_icSLThumbnails[intRow].Thumbnail.ThumbnailObject = thumbObject;
                    // These handlers are removed again in f_pvRemoveThumbsEventsHandlers. Both
                    // places must list the same events and delegates.
                    this.m_icSLThumbnails[intRow].Thumbnail.ThumbnailLeftMouseDown += new Thumbnail.ThumbnailLeftMouseButtonDown(this.f_pvThumbnail_MouseLeftButtonDown);
                    this.m_icSLThumbnails[intRow].Thumbnail.ThumbnailMouseDown += new Thumbnail.ThumbnailMouseDow(this.f_pvThumbnail_MouseDown);
                    this.m_icSLThumbnails[intRow].Thumbnail.ThumbnailDoubleClick += new Thumbnail.ThumbnailDoubleClickDow(this.f_pvThumbnail_DoubleClick);
                    this.m_icSLThumbnails[intRow].Thumbnail.ThumbnailDrag += new Thumbnail.ThumbnailMoveLeftMouseButtonDown(this.f_pvThumbnail_MouseLeftButtonDrag);
                    this.m_icSLThumbnails[intRow].Thumbnail.ThumbnailDrop += new Thumbnail.ThumbnailMoveLeftMouseButtonUp(this.f_pvThumbnail_MouseLeftButtonPressed);

                    this.m_grdThumbnails.Children.Add(thumbImage);

                    if (this.m_UserControlLayout == DisplayLayout.Vertical)
                    {
                        dblRowSpacing += this.m_szThumbnailSize.Height + this.m_dblThumbnailSpacing;
                    }
                    else
                    {
                        dblColumnSpacing += this.m_szThumbnailSize.Width + this.m_dblThumbnailSpacing;
                    }
                }

                if (this.m_imgDragThumbnail != null)
                    this.m_imgDragThumbnail.Dispose();

                // Added after the thumbs, so the drag ghost is drawn on top of them.
                if (this.m_cnvThumbOperation != null)
                    this.m_grdThumbnails.Children.Add(this.m_cnvThumbOperation);

                // Placeholders are complete, so range requests may be sent again.
                this.m_blnTimer = true;

                if (this.m_UserControlLayout == DisplayLayout.Horizontal)
                {
                    // In horizontal mode the grid gets the full run length so the scroll viewer
                    // can scroll sideways. Five thumbs of width 100 with spacing 20 give 20 + 5 ×
                    // 120 = 620.
                    this.m_grdThumbnails.Width = dblColumnSpacing;
                    this.f_pvGenerateThumbnailsHorizontal();
                }
                else
                {
                    this.f_pvGenerateThumbnailsVertical();
                }

                // A new image starts at the top-left of the list.
                this.m_svwThumbnails.ScrollToVerticalOffset(0);
                this.m_svwThumbnails.ScrollToHorizontalOffset(0);

                // Queues the thumbs visible right after the rebuild, which starts the timer that
                // requests their images.
                this.f_pvVisibilityChanged();

                this.m_grdThumbnails.UpdateLayout();
            }
            catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, "ImgThumbnails", "f_GenerateThumbnails", ex.Message);
                    this.f_pvLastError(ex.Message);
				}
			}
		}
        #endregion

        #region f_GenerateThumbnailsVertical

        /// <summary>
        /// Wraps the thumbs into as many columns as fit the viewport and places them row by row.
        /// Nothing is moved when the column count is unchanged since the last layout.
        /// </summary>
        private void f_pvGenerateThumbnailsVertical()
        {
            try
            {
                int intColumns;

                #region Columns
                // Each thumb takes its width plus half the spacing on each side, cast down to
                // whole pixels. With spacing 20 and width 100, the slot is 120. A viewport of 380
                // leaves 360, and 360 / 120 = 3, truncated to 3 columns.
                double dblThumbWidthLimit = (int)(this.m_dblThumbnailSpacing / 2 + this.m_szThumbnailSize.Width + this.m_dblThumbnailSpacing / 2);
                double dblActualWidth = this.m_svwThumbnails.ViewportWidth - this.m_dblThumbnailSpacing;

                decimal dcClientWidth;
                // When the remaining width equals exactly one slot, the ratio is forced to 0. The
                // Math.Max below still gives one column, which is what the division would have
                // given.
                if (dblActualWidth == dblThumbWidthLimit)
                    dcClientWidth = 0;
                else
                    dcClientWidth = Convert.ToDecimal(dblActualWidth / dblThumbWidthLimit);
                // Math.Max means there is always at least one column, even when the viewport is
                // narrower than a single thumb.
                intColumns = Math.Max(1, (int)decimal.Truncate(dcClientWidth));
                #endregion

                // Layout runs only when the count differs from m_intLastColumns, which stores the
                // count after it is clamped to the number of thumbs.
                if (this.m_icSLThumbnails != null && this.m_icSLThumbnails.Count > 0 && intColumns > 0 && intColumns != this.m_intLastColumns)
                {
                    #region Add Thumbs
                    double dblStartColumnSpacing = this.m_dblThumbnailSpacing;
                    // More columns than thumbs would leave empty slots, so the count is limited to
                    // the thumb count. Three thumbs in a viewport wide enough for five give three
                    // columns.
                    if (intColumns > this.m_icSLThumbnails.Count)
                        intColumns = this.m_icSLThumbnails.Count;
                    this.m_intLastColumns = intColumns;

                    int intThumbs = 0;
                    double dblColumnSpacing = this.m_dblThumbnailSpacing;
                    double dblRowSpacing = this.m_dblThumbnailSpacing;
                    // Each pass places one row, and the outer index jumps to the row's last thumb.
                    // With 7 thumbs and 3 columns, rows hold thumbs 0–2, 3–5 and 6, at x = 20,
                    // 140, 260 and y = 20, 190, 360.
                    for (int intRows = 0; intRows <= this.m_icSLThumbnails.Count - 1; intRows++)
                    {
                        for (int intColumn = 1; intColumn <= intColumns; intColumn++)
                        {
                            this.m_icSLThumbnails[intThumbs].ThumbnailPoint = new Point(dblColumnSpacing, dblRowSpacing);
                            this.m_icSLThumbnails[intThumbs].SetThumbnailPoint();
                            dblColumnSpacing = dblColumnSpacing + this.m_szThumbnailSize.Width + this.m_dblThumbnailSpacing;
                            intThumbs++;
                        }
                        dblColumnSpacing = dblStartColumnSpacing;
                        if (intColumns > 1)
                            intRows = intRows + intColumns - 1;
                        // Reduces the column count for the final, shorter row. When no thumbs
                        // remain it reaches 0, and the loop then ends.
                        if (intColumns > this.m_icSLThumbnails.Count - 1 - intRows)
                            intColumns = this.m_icSLThumbnails.Count - 1 - intRows;
                        dblRowSpacing = dblRowSpacing + this.m_szThumbnailSize.Height + this.m_dblThumbnailSpacing;
                    }
                    this.m_grdThumbnails.HorizontalAlignment = HorizontalAlignment.Left;
                    this.m_grdThumbnails.VerticalAlignment = VerticalAlignment.Top;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "f_GenerateThumbnailsVertical", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }
        #endregion

        #region f_GenerateThumbnailsHorizontal

        /// <summary>
        /// Lays the thumbs out left to right in as many rows as fit the viewport height, starting a
        /// new row when the next position passes the viewport width. Nothing is moved when the row
        /// count is unchanged.
        /// </summary>
        private void f_pvGenerateThumbnailsHorizontal()
        {
            try
            {
                int intRows;

                #region Columns
                // This is the same slot arithmetic as the vertical layout, applied to height. With
                // spacing 20 and height 150 the slot is 170. A viewport height of 400 leaves 380,
                // 380 / 170 is about 2.2, truncated to 2 rows.
                double dblThumbHeightLimit = (int)(this.m_dblThumbnailSpacing / 2 + this.m_szThumbnailSize.Height + this.m_dblThumbnailSpacing / 2);
                double dblActualHeight = this.m_svwThumbnails.ViewportHeight - this.m_dblThumbnailSpacing;
                decimal dcClientHeight;
                if (dblActualHeight == dblThumbHeightLimit)
                    dcClientHeight = 0;
                else
                    dcClientHeight = Convert.ToDecimal(dblActualHeight / dblThumbHeightLimit);
                intRows = Math.Max(1, (int)decimal.Truncate(dcClientHeight));
                #endregion

                // The row count is compared with and stored in m_intLastColumns, the same field
                // the vertical layout uses for its column count.
                if (this.m_icSLThumbnails != null && this.m_icSLThumbnails.Count > 0 && intRows > 0 && intRows != this.m_intLastColumns)
                {
                    #region Add Thumbs
                    int intStartThumb = 0;
                    if (intRows > this.m_icSLThumbnails.Count)
                        intRows = this.m_icSLThumbnails.Count;
                    this.m_intLastColumns = intRows;

                    int intThumbs = 0;
                    double dblRowSpacing = this.m_dblThumbnailSpacing;
                    double dblColumnSpacing = this.m_dblThumbnailSpacing;
                    // Each outer pass fills one row, continuing from intStartThumb. With 5 thumbs,
                    // 2 rows, width 100, spacing 20 and a viewport width of 300, row one holds
                    // thumbs 0–2 at x = 20, 140, 260, and row two holds 3–4 at y = 190.
                    for (int intColumns = 1; intColumns <= intRows; intColumns++)
                    {
                        for (int intThumb = intStartThumb; intThumb <= this.m_icSLThumbnails.Count - 1; intThumb++)
                        {
                            // The first Point value is the horizontal position advancing along the
                            // row. The second is the vertical position of the current row.
                            this.m_icSLThumbnails[intThumbs].ThumbnailPoint = new Point(dblRowSpacing, dblColumnSpacing);
                            this.m_icSLThumbnails[intThumbs].SetThumbnailPoint();
                            dblRowSpacing = dblRowSpacing + this.m_szThumbnailSize.Width + this.m_dblThumbnailSpacing;
                            intThumbs++;
                            intStartThumb++;
                            // After the third thumb in the example, x reaches 380, which is more
                            // than 300 − 20 = 280, so the layout moves down one row. With a single
                            // row it never wraps.
                            if (dblRowSpacing > this.m_svwThumbnails.ViewportWidth - this.m_dblThumbnailSpacing && intRows > 1)
                            {
                                dblColumnSpacing = dblColumnSpacing + this.m_szThumbnailSize.Height + this.m_dblThumbnailSpacing;
                                // The scroll viewer's Width is set to the x position reached at
                                // the wrap, 380 in the example.
                                this.m_svwThumbnails.Width = dblRowSpacing;
                                dblRowSpacing = this.m_dblThumbnailSpacing;
                                break;
                            }
                        }
                    }
                    this.m_grdThumbnails.HorizontalAlignment = HorizontalAlignment.Left;
                    this.m_grdThumbnails.VerticalAlignment = VerticalAlignment.Top;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "f_GenerateThumbnailsHorizontal", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }
        #endregion

        #region Event To LoadThumb

        /// <summary>
        /// Hands a received bitmap to the thumb at that page index. Failures are reported through
        /// ErrorOccurred instead of being thrown to the processor.
        /// </summary>
        private void f_pvLoadCurrentThumb(int ThumbIndex, byte[] ThumbImage)
        {
            try
            {
                if (this.m_icSLThumbnails.Count >= ThumbIndex)
                {
                    this.m_icSLThumbnails[ThumbIndex].Thumbnail.ThumbnailImage = ThumbImage;
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "f_LoadCurrentThumb", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }

        #endregion

        #region f_RemoveThumbsEventsHandlers
        /// <summary>
        /// Tears down the current thumbs. It unsubscribes and disposes every Thumbnail, empties the
        /// overlay, the grid and the list, resets the grid alignment, shows the watermark when
        /// unlicensed, resets selection and layout state, closes the gate and stops the timer.
        /// Generation, Close and an unlicensed connection start call it.
        /// </summary>
        private void f_pvRemoveThumbsEventsHandlers()
        {
            try
            {
                if (this.m_icSLThumbnails != null)
                {
                    foreach (ThumbnailObject thumb in this.m_icSLThumbnails)
                    {
                        // Each removal builds a new delegate for the same method and target.
                        // Delegate equality makes it remove the handler added in
                        // f_pvGenerateThumbnails.
                        thumb.Thumbnail.ThumbnailLeftMouseDown -= new Thumbnail.ThumbnailLeftMouseButtonDown(this.f_pvThumbnail_MouseLeftButtonDown);
                        thumb.Thumbnail.ThumbnailMouseDown -= new Thumbnail.ThumbnailMouseDow(this.f_pvThumbnail_MouseDown);
                        thumb.Thumbnail.ThumbnailDoubleClick -= new Thumbnail.ThumbnailDoubleClickDow(this.f_pvThumbnail_DoubleClick);
                        thumb.Thumbnail.ThumbnailDrag -= new Thumbnail.ThumbnailMoveLeftMouseButtonDown(this.f_pvThumbnail_MouseLeftButtonDrag);
                        thumb.Thumbnail.ThumbnailDrop -= new Thumbnail.ThumbnailMoveLeftMouseButtonUp(this.f_pvThumbnail_MouseLeftButtonPressed);
                        thumb.Thumbnail.Dispose();
                    }
                    if (this.m_cnvThumbOperation != null)
                        this.m_cnvThumbOperation.Children.Clear();
                    if (this.m_icSLThumbnails.Count > 0)
                    {
                        m_grdThumbnails.Children.Clear();
                        m_grdThumbnails.Children.Add(new Canvas());
                        m_grdThumbnails.Children.Clear();
                    }
                }

                if(this.m_icSLThumbnails != null)
                    this.m_icSLThumbnails.Clear();
                // Drops the run width given to the grid in horizontal mode, so an empty grid does
                // not keep the old scroll extent.
                if (this.m_UserControlLayout == DisplayLayout.Horizontal)
                    m_grdThumbnails.Width = 0;
                if (this.m_grdThumbnails != null)
                {
                    // The layouts set Left and Top alignment again when they place thumbs.
                    m_grdThumbnails.HorizontalAlignment = HorizontalAlignment.Stretch;
                    m_grdThumbnails.VerticalAlignment = VerticalAlignment.Stretch;
                    m_grdThumbnails.UpdateLayout();
                }

                // The watermark is added to the grid emptied above, so it is the grid's only
                // content until the next generation.
                if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains("CyraNia.SL.Imaging.ImgThumbnails"))
                {
                    this.f_pvShowMessageLicense();
                }

                this.m_intSelectedThumb = -1;
                // Back to 1, matching the single column or row in which f_pvGenerateThumbnails
                // stacks new thumbs.
                this.m_intLastColumns = 1;
                this.m_intLoaded.Clear();
                this.m_blnTimer = false;

                if (this.m_tmrDispatcher != null)
                {
                    if (this.m_tmrDispatcher.IsEnabled)
                        this.m_tmrDispatcher.Stop();
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "f_RemoveThumbsEventsHandlers", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }
        #endregion

        #region f_DeselectAllItemsExceptFor
        /// <summary>
        /// Clears the selected look of every thumb except the one given. The selection list is not
        /// changed.
        /// </summary>
        private void f_DeselectAllItemsExceptFor(int index)
        {
            foreach (ThumbnailObject thumb in this.m_icSLThumbnails)
            {
                if (thumb.Thumbnail.ThumbnailIndex != index)
                {
                    thumb.Thumbnail.ThumbnailIsSelected = false;
                }
            }
        }
        #endregion

        #region  f_ViewPages
        /// <summary>
        /// Timer tick. Each tick tries to send one range request for the pending pages.
        /// </summary>
        private void f_pvViewPages(object sender, EventArgs e)
        {
            this.f_pvGenerateImgThumbnailsPageList();
        }
        #endregion

        #region f_VisibilityChanged
        /// <summary>
        /// Queues every thumb that lies within the viewport and is not yet reported visible. In
        /// vertical mode a thumb counts when its vertical span overlaps the viewport; with a
        /// viewport height of 400 and an offset of 300, a thumb at y = 360 of height 150 qualifies,
        /// since 700 &gt; 360 and 300 &lt; 510.
        /// </summary>
        private void f_pvVisibilityChanged()
        {
            if (this.m_icSLThumbnails != null && this.m_icSLThumbnails.Count > 0)
            {
                // The pending list is kept across scrolls and resizes, so pages that were queued
                // but not yet requested stay queued.
                if (this.m_intViewedPages == null)
                    this.m_intViewedPages = new List<int>();
                for (int i = 0; i <= this.m_icSLThumbnails.Count - 1; i++)
                {
                    if (!this.m_icSLThumbnails[i].Thumbnail.ThumbnailIsVisible)
                    {
                        if (this.ThumbnailsOrientation == DisplayLayout.Vertical)
                        {
                            // The last condition requires the viewport to be wider than one thumb,
                            // so a collapsed or very narrow viewer queues nothing.
                            if (this.m_svwThumbnails.ViewportHeight + this.m_svwThumbnails.VerticalOffset > this.m_icSLThumbnails[i].ThumbnailPoint.Y && this.m_svwThumbnails.VerticalOffset < this.m_icSLThumbnails[i].ThumbnailPoint.Y + this.m_szThumbnailSize.Height && this.m_svwThumbnails.ViewportWidth > this.m_szThumbnailSize.Width)
                            {
                                this.m_icSLThumbnails[i].ThumbnailIsVisible = true;
                                // The Contains check keeps each page in the pending list at most
                                // once.
                                if (this.m_intViewedPages.Contains(i) == false)
                                {
                                    this.m_intViewedPages.Add(i);
                                }
                            }
                        }
                        else
                        {
                            // Horizontal mode needs overlap on both axes, because rows extend
                            // sideways beyond the viewport.
                            if (this.m_svwThumbnails.ViewportHeight + this.m_svwThumbnails.VerticalOffset > this.m_icSLThumbnails[i].ThumbnailPoint.Y &&
                                this.m_svwThumbnails.VerticalOffset < this.m_icSLThumbnails[i].ThumbnailPoint.Y + this.m_szThumbnailSize.Height &&
                                this.m_svwThumbnails.ViewportWidth > this.m_szThumbnailSize.Width)
                            {
                                if (this.m_svwThumbnails.ViewportWidth + this.m_svwThumbnails.HorizontalOffset > this.m_icSLThumbnails[i].ThumbnailPoint.X
                                && this.m_svwThumbnails.HorizontalOffset < this.m_icSLThumbnails[i].ThumbnailPoint.X + this.m_szThumbnailSize.Width &&
                                this.m_svwThumbnails.ViewportHeight > this.m_szThumbnailSize.Height)
                                {
                                    this.m_icSLThumbnails[i].ThumbnailIsVisible = true;
                                    if (this.m_intViewedPages.Contains(i) == false)
                                    {
                                        this.m_intViewedPages.Add(i);
                                    }
                                }
                            }
                        }
                    }
                }

                // Sorting puts the lowest pending page first and the highest last, which is how
                // the request range is read.
                this.m_intViewedPages.Sort();

                // The timer runs only while work is pending. f_pvGenerateImgThumbnailsPageList
                // stops it once nothing is left.
                if (this.m_intViewedPages.Count > 0 && this.m_tmrDispatcher.IsEnabled == false) this.m_tmrDispatcher.Start();
            }
        }
        #endregion

        #region f_GenerateImgThumbnailsPageList
        
        /// <summary>
        /// Sends one request for the range from the lowest to the highest pending page, with
        /// EndPage exclusive. Pending [3, 4, 9] gives StartPage 3 and EndPage 10, so pages 5–8 are
        /// requested as well. Nothing is sent while a batch is outstanding, and the timer is
        /// stopped when the gate is open and nothing is pending.
        /// </summary>
        private void f_pvGenerateImgThumbnailsPageList()
        {
            ICImageThumbnailsValues ictValues;
            MessageData msgsrcPages;
            Message msgSend;
            if (this.m_intViewedPages != null && this.m_intViewedPages.Count > 0 && this.m_blnTimer == true)
            {
                // Closed before sending, so the following ticks wait for the batch to finish.
                this.m_blnTimer = false;
                try
                {
                    if (this.m_blnMessagesAccessEnabled && this.m_pdrReceiver != null)
                    {
                        while (m_scSecurityValues == null) { }

                        if (this.m_icImageControl != null)
                        {
                            // With an editor attached, requests are identified by the editor's
                            // connection, so the server can relate them to the editor's image.
                            this.m_scSecurityValues.CallingIdentifier = this.m_icImageControl.ConnectionManager.ConnectionIdentifier;
                        }

                        ictValues = new ICImageThumbnailsValues
                        {
                            ThumbnailWidth = (int)this.m_szThumbnailSize.Width,
                            ThumbnailHeight = (int)this.m_szThumbnailSize.Height,
                            StartPage = this.m_intViewedPages[0],
                            EndPage = this.m_intViewedPages[this.m_intViewedPages.Count - 1] + 1,
                            DrawAnnotations = this.DrawAnnotations
                        };

                        msgsrcPages = new MessageData
                        {
                            ImageThumbnailsValues = ictValues,
                            SecurityValues = this.m_scSecurityValues,
                            ImageAnnotationObjects = this.f_ImageAnnotationObjectsList()
                        };

                        // The body is wrapped in a SOAP 1.2 message with WS-Addressing, whose
                        // action string names the server operation, and serialized with
                        // DataContractSerializer for MessageData.
                        msgSend = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ImgThumbnails_ImgThumbnailsPageList", msgsrcPages, new DataContractSerializer(typeof(MessageData)));
                        this.m_pdrReceiver.Send(msgSend);
                        if (this.WorkingStarted != null)
                        {
                            this.WorkingStarted(this);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (this.ErrorOccurred != null)
                    {
                        this.ErrorOccurred(this, "ImgThumbnails", "f_GenerateImgThumbnailsPageList", ex.Message);
                        this.f_pvLastError(ex.Message);
                    }
                }
            }
            else if (this.m_blnTimer == true)
            {
                this.m_tmrDispatcher.Stop();
            }
        }
        #endregion

        #region f_CreateDragThumbnail
        /// <summary>
        /// Replaces any previous ghost with a new half-transparent Thumbnail showing the same image
        /// and index as the source, placed at the adjusted press point on the overlay.
        /// </summary>
        private void f_pvCreateDragThumbnail(Thumbnail SourceThumbnail)
        {
            try
            {
                this.m_cnvThumbOperation.Children.Clear();
                if (this.m_imgDragThumbnail != null)
                    this.m_imgDragThumbnail.Dispose();

                this.m_imgDragThumbnail = new Thumbnail();
                this.m_imgDragThumbnail.ThumbnailOwner(this);
                this.m_imgDragThumbnail.Width = this.m_szThumbnailSize.Width;
                this.m_imgDragThumbnail.Height = this.m_szThumbnailSize.Height;
                this.m_imgDragThumbnail.ThumbnailIndex = SourceThumbnail.ThumbnailIndex;
                this.m_imgDragThumbnail.Opacity = 0.5;
                this.m_cnvThumbOperation.Children.Add(this.m_imgDragThumbnail);
                this.m_cnvThumbOperation.UpdateLayout();
                this.m_imgDragThumbnail.ThumbnailImage = SourceThumbnail.ThumbnailImage;
                Canvas.SetLeft(this.m_imgDragThumbnail, this.m_pntResetCoordinate.X);
                Canvas.SetTop(this.m_imgDragThumbnail, this.m_pntResetCoordinate.Y);
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "f_CreateDragThumbnail", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }
        #endregion

        #region Proportion
        /// <summary>
        /// Returns the index of the first thumb that contains the point, skipping the primary
        /// selected thumb, or -1 when none does.
        /// </summary>
        private int f_intActualImagePageIndex(Point PointIndex)
        {
			for (int i = 0; i <= this.m_icSLThumbnails.Count - 1; i++)
            {
				if (this.m_icSLThumbnails[i].Thumbnail.ThumbnailContains(PointIndex) && i != this.m_intSelectedThumb)
				{
					return i;
				}
			}
			return -1;
        }

		#endregion

        #region f_InitializeProcessor

        /// <summary>
        /// Chooses the processor and subscribes to it. The editor's processor is used when its
        /// connection manager has one; otherwise an existing processor is kept or a local one
        /// created. Handlers are removed before they are added, so the repeated calls from Loaded,
        /// the ImgEditComponent setter, the Connected status and f_pvPdrStartConn do not stack
        /// them.
        /// </summary>
        private void f_pvInitializeProcessor()
        {
            try
            {
                this.m_blnLocalProcessor = true;

                if (this.m_pdpProcessor != null)
                {
                    m_pdpProcessor.ConnectionEnded -= new EventHandler(Processor_ConnectionEnded);
                    m_pdpProcessor.ConnectionPing -= new EventHandler(Processor_ConnectionPing);
                    m_pdpProcessor.ConnectionStarted -= new Action<MessageData>(Processor_ConnectionStarted);
                    m_pdpProcessor.ProcessInformationData -= new Action<MessageData>(Processor_ProcessInformationData);
                }

                if (this.m_icImageControl == null)
                {
                    if (this.m_pdpProcessor == null)
                        this.m_pdpProcessor = new PushDataProcessor();
                }
                else
                {
                    // Editor handlers are removed and added again for the same reason: this method
                    // runs many times for one editor.
                    m_icImageControl.PageChanged -= new ImgEdit.PageChangedDelegate(this.f_pvPageChanged);
                    m_icImageControl.PageDisplayed -= new ImgEdit.PageDisplayedDelegate(this.f_pvPageDisplayed);
                    m_icImageControl.ImageChanged -= new ImgEdit.ImageChangedDelegate(this.f_pvSelectedIndex_Changed);
                    m_icImageControl.ImageLoaded -= new ImgEdit.ImageLoadedEventHandler(this.f_pvImageLoaded);
                    m_icImageControl.ImageClosed -= new ImgEdit.ImageClosedEventHandler(this.f_pvImageClosed);
                    m_icImageControl.ConnectionStatusChanged -= new ImgEdit.ConnectionStatusChangedEventHandler(this.f_pvConnectionPushEventHandler);
                    m_icImageControl.ICActualImage.SLPageChanged -= new CyraNia.Imaging.ICImage.SLPageChangedDelegate(this.f_pvImagePageChanged);

                    m_icImageControl.PageChanged += new ImgEdit.PageChangedDelegate(this.f_pvPageChanged);
                    m_icImageControl.PageDisplayed += new ImgEdit.PageDisplayedDelegate(this.f_pvPageDisplayed);
                    m_icImageControl.ImageChanged += new ImgEdit.ImageChangedDelegate(this.f_pvSelectedIndex_Changed);
                    m_icImageControl.ImageLoaded += new ImgEdit.ImageLoadedEventHandler(this.f_pvImageLoaded);
                    m_icImageControl.ImageClosed += new ImgEdit.ImageClosedEventHandler(this.f_pvImageClosed);
                    m_icImageControl.ConnectionStatusChanged += new ImgEdit.ConnectionStatusChangedEventHandler(this.f_pvConnectionPushEventHandler);
                    m_icImageControl.ICActualImage.SLPageChanged += new CyraNia.Imaging.ICImage.SLPageChangedDelegate(this.f_pvImagePageChanged);

                    if (this.m_icImageControl.ConnectionManager.DataProcessor != null)
                    {
                        this.m_pdpProcessor = this.m_icImageControl.ConnectionManager.DataProcessor;
                        // A borrowed processor is marked non-local, so disposal leaves it to the
                        // editor.
                        this.m_blnLocalProcessor = false;
                    }
                    else if (this.m_pdpProcessor == null)
                    {
                        this.m_pdpProcessor = new PushDataProcessor();
                    }
                }

                m_pdpProcessor.ConnectionEnded += new EventHandler(Processor_ConnectionEnded);
                m_pdpProcessor.ConnectionPing += new EventHandler(Processor_ConnectionPing);
                m_pdpProcessor.ConnectionStarted += new Action<MessageData>(Processor_ConnectionStarted);
                m_pdpProcessor.ProcessInformationData += new Action<MessageData>(Processor_ProcessInformationData);
                // Messaging is enabled as soon as handlers are attached, before any connection has
                // been reported as started.
                m_blnMessagesAccessEnabled = true;
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "f_InitializeProcessor", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }
        #endregion

        #region f_PdrStartConn
        /// <summary>
        /// Returns true only when an editor is attached, its connection manager supplies a
        /// receiver, the processor is borrowed from the editor and the editor's image has at least
        /// one page. The result is also stored in m_blnServerFilePath, and processor initialization
        /// runs again on every call.
        /// </summary>
        private bool f_pvPdrStartConn()
        {
            this.m_blnServerFilePath = false;
            this.f_pvInitializeProcessor();

            if (m_icImageControl == null)
            {
                return false;
            }
            if (m_icImageControl.ConnectionManager != null)
            {
                // The editor's receiver is adopted here even when a later check returns false, so
                // this control may then send through it.
                this.m_pdrReceiver = this.m_icImageControl.ConnectionManager.DataReceiver;
            }

            if (this.m_pdrReceiver == null || this.m_pdpProcessor == null)
            {
                return false;
            }
            if (this.m_blnLocalProcessor)
            {
                return false;
            }
            if (this.m_icImageControl.ICActualImage == null)
            {
                return false;
            }
            else if (this.m_icImageControl.ICActualImage.ImagePagesCount == 0)
            {
                return false;
            }
            
            this.m_blnServerFilePath = true;
            return true;
        }

        #endregion
        #endregion

        #region CloseResources

        /// <summary>
        /// CloseWebConnectionResources
        /// </summary>
        private void f_pvDisposeConnection()
        {
            // Unsubscribes from the processor and forgets it. It is disposed only when this
            // control created it.
            if (this.m_pdpProcessor != null)
            {
                this.m_pdpProcessor.ConnectionEnded -= new EventHandler(Processor_ConnectionEnded);
                this.m_pdpProcessor.ConnectionPing -= new EventHandler(Processor_ConnectionPing);
                this.m_pdpProcessor.ConnectionStarted -= new Action<MessageData>(Processor_ConnectionStarted);
                this.m_pdpProcessor.ProcessInformationData -= new Action<MessageData>(Processor_ProcessInformationData);
                if (this.m_blnLocalProcessor)
                    this.m_pdpProcessor.Dispose();
                this.m_pdpProcessor = null;
            }
        }
        #endregion

        #region f_ImageAnnotationObjectsList
        /// <summary>
        /// Collects the annotations of every editor page when the editor's connection can be
        /// shared. A page without annotations gets a new empty set tagged with its position, so
        /// three pages always yield three entries.
        /// </summary>
        private List<CyraNia.Imaging.Annotations.ICAnnotationObjects> f_ImageAnnotationObjectsList()
        {
            List<CyraNia.Imaging.Annotations.ICAnnotationObjects> lstAnnotationsList = new List<CyraNia.Imaging.Annotations.ICAnnotationObjects>();
            if (this.f_pvPdrStartConn())
            {
                ICAnnotationObjects icaoActualAnnotations = null;                
                foreach (CyraNia.Imaging.ICImage.ICImagePage icip in this.m_icImageControl.ICActualImage.ImagePages)
                {
                    icaoActualAnnotations = new ICAnnotationObjects();
                    if (icip.ImageAnnotations != null)
                    {
                        icaoActualAnnotations = icip.ImageAnnotations;
                    }
                    icaoActualAnnotations.PageIndex = icip.PagePosition;
                    lstAnnotationsList.Add(icaoActualAnnotations);
                }
            }
            return lstAnnotationsList;
        }
        #endregion

        #region Reset Security & License

        /// <summary>
        /// Starts licensing. With a debugger attached, a license client signs in and its UserJoined
        /// message supplies the values. Without one, a license file bundled with the application is
        /// read. Any failure still creates security values with null key and license, so requests
        /// can be built.
        /// </summary>
        private void _ICInitializeLicensing()
        {
            if (Debugger.IsAttached)
            {
                try
                {
                    int port = 4520;
                    string password = "CyraNia" + GetType().FullName + "Client_" + System.Guid.NewGuid().ToString("N");
                    m_LicenseClient = new LicenseConnection.Client("203.0.113.10", port, password, LicenseConnection.Client.UserType.Staff);
                    m_LicenseClient.SignedIn += new EventHandler<EventArgs>(m_LicenseClient_SignedIn);
                    m_LicenseClient.SignInFailed += new EventHandler<ClientEventArgs>(m_LicenseClient_SignInFailed);
                    m_LicenseClient.UserJoined += new EventHandler<MessageEventArgs>(m_LicenseClient_UserJoined);
                    m_LicenseClient.SignIn();
                }
                catch
                {
                    _ICInitializeSecurityValues(null, null, null);
                }
            }
            else
            {
                _ICInitializeLicensingMode();
            }
        }

        /// <summary>
        /// Reads the bundled license file. When it exists, its text becomes the digital license
        /// with no key and no file information, so no license extraction runs.
        /// </summary>
        private void _ICInitializeLicensingMode()
        {
            try
            {
                byte[] contentFile = null;
                string digitalKey = null;
                string digitalLicense = null;

                contentFile = Helper.GetContentObject(new Uri("CyraNia.SL.Imaging/CyraNia.SL.Imaging.ImgEdit/CyraNia.SL.ImgEdit.xml", UriKind.Relative));

                if (contentFile != null)
                {
                    digitalKey = null;
                    digitalLicense = Helper.ToString(contentFile);
                }

                _ICInitializeSecurityValues(digitalKey, digitalLicense, null);
            }
            catch
            {
                _ICInitializeSecurityValues(null, null, null);
            }
        }

        /// <summary>
        /// The joined message carries the key, the license and the file information as its first
        /// three data items.
        /// </summary>
        protected void m_LicenseClient_UserJoined(object sender, CyraNia.LicenseConnection.MessageEventArgs e)
        {
            _ICInitializeSecurityValues(e.Message.Data[0], e.Message.Data[1], e.Message.Data[2]);
        }

        /// <summary>
        /// Sign-in alone changes nothing. The values arrive with UserJoined.
        /// </summary>
        protected void m_LicenseClient_SignedIn(object sender, EventArgs e)
        {
        }

        protected void m_LicenseClient_SignInFailed(object sender, ClientEventArgs e)
        {
            _ICInitializeSecurityValues(null, null, null);
        }

        /// <summary>
        /// Creates the security values once and updates them in place, so a message built earlier
        /// sees later changes. CallingIdentifier is reset to the instance identifier each time.
        /// </summary>
        private void _ICInitializeSecurityValues(string DigitalKey, string DigitalLicense, string FileInformation)
        {
            if (this.m_scSecurityValues == null)
                this.m_scSecurityValues = new ICSecurityValues();

            string strAssemblyName = GetType().Assembly.FullName;
            string strPublicKey = strAssemblyName.Substring(strAssemblyName.LastIndexOf("PublicKeyToken="), 31);

            this.m_scSecurityValues.CallingAssembly = GetType().ToString();
            this.m_scSecurityValues.DigitalKey = DigitalKey;
            this.m_scSecurityValues.DigitalLicense = DigitalLicense;
            this.m_scSecurityValues.Publickey = strPublicKey;
            this.m_scSecurityValues.CallingIdentifier = this.m_strLicenseClientUserID;
            this.m_scSecurityValues.IsDebuggerAttached = Debugger.IsAttached;

            // License extraction runs only when file information was supplied, which happens only
            // through the license client.
            if (!string.IsNullOrEmpty(FileInformation))
                _ICExtractLicense(FileInformation);
        }

        /// <summary>
        /// Reads the license information into a ClientSecurity and applies it to the global license
        /// state. When the template is applied and this product is not licensed, the watermark is
        /// shown. Errors are ignored.
        /// </summary>
        private void _ICExtractLicense(string LicenseInformation)
        {
            try
            {
                ClientSecurity _ClientSecurity = new SLSecurityReader().DeserializeObject<ClientSecurity>(LicenseInformation) as ClientSecurity;
                ClientSecurity _ClientInformation = new ClientSecurity(this);

                if (_ClientSecurity != null)
                    _ClientInformation.GetInformation(_ClientSecurity);

                _ClientSecurity = null;
                _ClientInformation = null;

                if (this.m_grdThumbnails != null)
                {
                    if (!CyraNia.Environment.LicenseInstance.LicensePresent || !CyraNia.Environment.LicenseInstance.Products.Contains("CyraNia.SL.Imaging.ImgThumbnails"))
                        f_pvShowMessageLicense();
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds a half-transparent 138 by 148 panel with a 128-pixel image and a caption to the
        /// thumbnail grid. The flag is set even when building fails, so at most one attempt is made
        /// until f_pvGenerateThumbnails resets it.
        /// </summary>
        private void f_pvShowMessageLicense()
        {
            if (!this.m_msgLicenseVerificationMessage && this.m_grdThumbnails != null)
            {
                try
                {
                    StackPanel brdLicenseContainer = new StackPanel
                    {
                        Orientation = Orientation.Vertical,
                        Width = 138,
                        Height = 148
                    };

                    Image brdErrorImage = new Image
                    {
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Source = Helper.GetResourceImage("CyraNia.SL.Imaging.ImgThumbnails.watermark.png", "watermark.png"),
                        Height = 128,
                        Width = 128
                    };

                    brdLicenseContainer.Children.Add(brdErrorImage);

                    TextBlock txtLicenseInformation = new TextBlock
                    {
                        Text = "License Watermark"
                    };

                    brdLicenseContainer.Children.Add(txtLicenseInformation);
                    brdLicenseContainer.Opacity = 0.5;

                    this.m_grdThumbnails.Children.Add(brdLicenseContainer);
                }
                catch (Exception eeListLicensing)
                {
                    if (this.ErrorOccurred != null)
                    {
                        this.ErrorOccurred(this, "ImgThumbnails", "f_LicensingWatermarkError", eeListLicensing.Message);
                        this.f_pvLastError(eeListLicensing.Message);
                    }
                }

                this.m_msgLicenseVerificationMessage = true;
            }
        }

        #endregion

        #endregion

        #region Services

        /// <summary>
        /// Open connection.
        /// </summary>
        public void OpenConnection()
        {
            // Any previous receiver is unhooked and disposed first, so only one receiver feeds the
            // processor.
            if (this.m_pdrReceiver != null)
            {
                this.m_pdrReceiver.ConnectionError -= this.Pusher_ConnectionError;
                this.m_pdrReceiver.Dispose();
                this.m_pdrReceiver = null;
            }

            while (m_scSecurityValues == null) { }

            MessageData msgsrc = new MessageData
            {
                SecurityValues = this.m_scSecurityValues
            };

            // The receiver delivers server data to m_pdpProcessor, whose handlers above process
            // it. The initial message carries only the security values.
            this.m_pdrReceiver = new PushDataReceiver(this.m_pdpProcessor, this.m_strWebServiceURL, "push", msgsrc);
            this.m_pdrReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);

            if (this.ConnectionStatusChanged != null)
            {
                this.ConnectionStatusChanged(this, ICConnectionStatus.Connecting);
            }

            // If starting fails, subscribers get ConnectionError followed by NotConnected, and the
            // receiver is discarded so the next open starts fresh.
            try
            {
                this.m_pdrReceiver.Start();
            }
            catch
            {
                if (this.ConnectionStatusChanged != null)
                {
                    this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
                    this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
                }

                if ((this.m_pdrReceiver) != null)
                {
                    this.m_pdrReceiver.Dispose();
                    this.m_pdrReceiver = null;
                }
            }
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void CloseConnection()
        {
            // Sends a close message and closes the receiver. The error handler is removed first,
            // so the shutdown is not reported as ConnectionError.
            if (this.m_pdrReceiver != null)
            {
                this.m_pdrReceiver.ConnectionError -= this.Pusher_ConnectionError;

                MessageData msgsrc = new MessageData
                {
                    SecurityValues = this.m_scSecurityValues
                };

                Message msg = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ImgThumbnails_ConnectionClose", msgsrc, new DataContractSerializer(typeof(MessageData)));
                this.m_pdrReceiver.Send(msg);

                // NotConnected is raised before the receiver is closed, and exceptions from
                // closing are ignored.
                if (this.ConnectionStatusChanged != null)
                {
                    this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
                }

                try
                {
                    this.m_pdrReceiver.Close();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Loads the thumbnails.
        /// </summary>
        public void LoadThumbnails()
        {
            // Loads from the attached editor or from ImageFileStream. When the editor's connection
            // can be shared, placeholders are built from its page count and their images are
            // requested as they become visible. Otherwise the stream is read whole, closed and
            // sent. With neither, nothing happens.
            byte[] uploadedFileContent = null;
            try
            {
                if (this.f_pvPdrStartConn())
                {
                    int intPages = this.m_icImageControl.PageCount;
                    this.m_intPageCount = intPages;
                    this.f_pvGenerateThumbnails();
                }
                else if (this.m_fsImageFileStream != null)
                {
                    BinaryReader br = new BinaryReader(this.m_fsImageFileStream);
                    // Reads the whole stream in one call. Its length is cast to int.
                    uploadedFileContent = br.ReadBytes((int)this.m_fsImageFileStream.Length);
                    br.Close();
                    this.m_fsImageFileStream.Close();
                    this.m_fsImageFileStream.Dispose();
                    this.m_fsImageFileStream = null;
                    this.LoadThumbnails(uploadedFileContent);
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "LoadThumbnails", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads the thumbnails.
        /// </summary>
        public void LoadThumbnails(byte[] ImageSource)
        {
            // Sends the image bytes with a request for page 0, whose reply carries the page count.
            // An enabled receiver sends it as a message; otherwise a new receiver starts with this
            // message as its initial payload.
            ICImageThumbnailsValues ictValues;
            MessageData msgsrc;
            Message msgSend;
            try
            {
                // Cleared so that the first reply rebuilds the thumbnails for this image.
                this.m_blnServerFilePath = false;
                // A receiver left over from a disabled channel is disposed, which sends the
                // request through a new receiver below.
                if (this.m_blnMessagesAccessEnabled == false)
                {
                    if (this.m_pdrReceiver != null)
                    {
                        this.m_pdrReceiver.Dispose();
                        this.m_pdrReceiver = null;
                    }
                }

                while (m_scSecurityValues == null) { }

                ictValues = new ICImageThumbnailsValues
                {
                    ThumbnailWidth = (int)this.m_szThumbnailSize.Width,
                    ThumbnailHeight = (int)this.m_szThumbnailSize.Height,
                    StartPage = 0,
                    EndPage = 1,
                    DrawAnnotations = this.DrawAnnotations
                };

                msgsrc = new MessageData
                {
                    ImageThumbnailsValues = ictValues,
                    LoadThumbnailsEnabled = true,
                    PageCount = 0,
                    LoadImage = ImageSource,
                    SecurityValues = this.m_scSecurityValues
                };

                if (this.m_blnMessagesAccessEnabled && this.m_pdrReceiver != null)
                {
                    msgSend = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ImgThumbnails_ImgThumbnailsLoadBlocks", msgsrc, new DataContractSerializer(typeof(MessageData)));
                    this.m_pdrReceiver.Send(msgSend);
                    if (this.WorkingStarted != null)
                    {
                        this.WorkingStarted(this);
                    }
                }
                else
                {
                    // The load request is carried by the connection start itself, so
                    // WorkingStarted is raised only when Start succeeds.
                    this.m_pdrReceiver = new PushDataReceiver(this.m_pdpProcessor, this.m_strWebServiceURL, "push", msgsrc);
                    this.m_pdrReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);
                    if (this.ConnectionStatusChanged != null)
                    {
                        this.ConnectionStatusChanged(this, ICConnectionStatus.Connecting);
                    }

                    try
                    {
                        this.m_pdrReceiver.Start();

                        if (this.WorkingStarted != null)
                        {
                            this.WorkingStarted(this);
                        }
                    }
                    catch
                    {
                        if (this.ConnectionStatusChanged != null)
                        {
                            this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
                            this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
                        }

                        if ((this.m_pdrReceiver) != null)
                        {
                            // After a failed start the reference is dropped, and the next load
                            // creates a new receiver.
                            m_pdrReceiver = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "LoadThumbnails", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads the thumbnails.
        /// </summary>
        /// <param name="ImageFileStream">File Stream</param>
        public void LoadThumbnails(FileStream ImageFileStream)
        {
            // Reads the stream fully, closes it and sends the bytes. A null stream is reported
            // through ErrorOccurred with "Image Source is null.", and this overload does not set
            // LastError.
            try
            {
                if (ImageFileStream != null)
                {
                    BinaryReader br = new BinaryReader(ImageFileStream);
                    byte[] uploadedFileContent = br.ReadBytes((int)ImageFileStream.Length);
                    br.Close();
                    ImageFileStream.Close();
                    ImageFileStream.Dispose();
                    ImageFileStream = null;
                    this.LoadThumbnails(uploadedFileContent);
                }
                else
                {
                    throw new System.Exception("Image Source is null.");
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "LoadThumbnails", ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads the thumbnails.
        /// </summary>
        /// <param name="ServerFilePath">Server File Path</param>
        public void LoadThumbnails(string ServerFilePath)
        {
            // Same flow as the byte array overload, but the server opens the file at
            // ServerFilePath, and the message uses the LoadFile action.
            ICImageThumbnailsValues ictValues;
            MessageData msgsrc;
            Message msgSend;
            try
            {
                this.m_blnServerFilePath = false;
                if (this.m_blnMessagesAccessEnabled == false)
                {
                    if (this.m_pdrReceiver != null)
                    {
                        this.m_pdrReceiver.Dispose();
                        this.m_pdrReceiver = null;
                    }
                }

                while (m_scSecurityValues == null) { }

                ictValues = new ICImageThumbnailsValues
                {
                    ThumbnailWidth = (int)this.m_szThumbnailSize.Width,
                    ThumbnailHeight = (int)this.m_szThumbnailSize.Height,
                    StartPage = 0,
                    EndPage = 1,
                    DrawAnnotations = this.DrawAnnotations
                };

                msgsrc = new MessageData
                {
                    ImageThumbnailsValues = ictValues,
                    LoadThumbnailsEnabled = true,
                    PageCount = 0,
                    RemoteFilePath = ServerFilePath,
                    SecurityValues = this.m_scSecurityValues
                };

                if (this.m_blnMessagesAccessEnabled && this.m_pdrReceiver != null)
                {
                    msgSend = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ImgThumbnails_ImgThumbnailsLoadFile", msgsrc, new DataContractSerializer(typeof(MessageData)));
                    this.m_pdrReceiver.Send(msgSend);
                    if (this.WorkingStarted != null)
                    {
                        this.WorkingStarted(this);
                    }
                }
                else
                {
                    this.m_pdrReceiver = new PushDataReceiver(this.m_pdpProcessor, this.m_strWebServiceURL, "push", msgsrc);
                    this.m_pdrReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);

                    if (this.ConnectionStatusChanged != null)
                    {
                        this.ConnectionStatusChanged(this, ICConnectionStatus.Connecting);
                    }

                    try
                    {
                        this.m_pdrReceiver.Start();

                        if (this.WorkingStarted != null)
                        {
                            this.WorkingStarted(this);
                        }
                    }
                    catch
                    {
                        if (this.ConnectionStatusChanged != null)
                        {
                            this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
                            this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
                        }

                        if ((this.m_pdrReceiver) != null)
                        {
                            this.m_pdrReceiver = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "LoadThumbnails", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads the thumbnails.
        /// </summary>
        public void LoadThumbnails(Uri ImageUri)
        {
            // Starts an asynchronous download. The bytes are sent from
            // WebClient_OpenReadCompleted; only errors raised while starting are caught here.
            try
            {
                WebClient wcsClient = new WebClient();
                wcsClient.OpenReadCompleted += new OpenReadCompletedEventHandler(this.WebClient_OpenReadCompleted);
                wcsClient.OpenReadAsync(ImageUri);
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "LoadThumbnails", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }

		/// <summary>
		/// Completion of the download. The handler removes itself, sends the bytes through the byte
		/// array overload on success, and reports the inner error's message when there is one.
		/// Cancellation is reported separately.
		/// </summary>
		private void WebClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
		{
			#region Get OpenReadCompleted Data
			byte[] uploadedFileContent = null;

			WebClient _sender = sender as WebClient;
			_sender.OpenReadCompleted -= new OpenReadCompletedEventHandler(WebClient_OpenReadCompleted);

			if (e.Error == null)
			{
				BinaryReader br = new BinaryReader(e.Result);
				uploadedFileContent = br.ReadBytes((int)e.Result.Length);
				br.Close();
				this.LoadThumbnails(uploadedFileContent);
			}
			else
			{
                if (this.ErrorOccurred != null)
                {
                    // The reported message is the inner exception's message when there is one,
                    // and otherwise the error's own message.
                    this.ErrorOccurred(this, "ImgThumbnails", "LoadThumbnails", (e.Error.InnerException ?? e.Error).Message);
                }
			}

            if (e.Cancelled == true)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "LoadThumbnails", "Cancelled Upload.");
                }
            }
			#endregion
		}

        /// <summary>
        /// Refresh 
        /// </summary>
        public void ImgThumbnailsRefresh()
        {
            // Removes all thumbs and builds placeholders again for the current page count. Their
            // images are requested again as they become visible.
            try
            {
                this.Close();
                this.f_pvGenerateThumbnails();
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "ImgThumbnailsRefresh", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Refresh 
        /// </summary>
        public void ImgThumbnailsRefresh(int PageIndex)
        {
            // Asks the server to render one page's thumbnail again. When the editor's connection
            // can be shared, the page's current annotations and layers are included, so the thumb
            // shows the editor's edits.
            ICImageThumbnailsValues ictValues;
            MessageData msgsrc;
            Message msgSend;
            try
            {
                if (this.m_blnMessagesAccessEnabled && this.m_pdrReceiver != null)
                {
                    ictValues = new ICImageThumbnailsValues
                    {
                        ThumbnailWidth = (int)this.m_szThumbnailSize.Width,
                        ThumbnailHeight = (int)this.m_szThumbnailSize.Height,
                        ThumbnailItem = PageIndex,
                        DrawAnnotations = this.DrawAnnotations
                    };

                    msgsrc = new MessageData
                    {
                        ImageThumbnailsValues = ictValues,
                        SecurityValues = this.m_scSecurityValues
                    };

                    if (this.f_pvPdrStartConn())
                    {
                        if (this.m_icImageControl.ICActualImage.ImagePages.Count >= PageIndex)
                        {
                            msgsrc.ImagePageAnnotationObjects = this.m_icImageControl.ICActualImage.ImagePages[PageIndex].ImageAnnotations;
                            msgsrc.ImagePageLayerObjects = this.m_icImageControl.ICActualImage.ImagePages[PageIndex].ImageLayers;
                        }
                    }

                    msgSend = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ImgThumbnails_ImgThumbnailsRefresh", msgsrc, new DataContractSerializer(typeof(MessageData)));
                    this.m_pdrReceiver.Send(msgSend);
                    if (this.WorkingStarted != null)
                    {
                        this.WorkingStarted(this);
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "ImgThumbnailsRefresh", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Closes the thumbnails.
        /// </summary>
        public void Close()
        {
            // Clears selection, pending and loaded pages, disposes the ghost and removes every
            // thumb. The connection and the editor subscriptions stay in place.
            try
            {
                if (this.m_intSelected != null)
                {
                    this.m_intSelected.Clear();
                }
                if (this.m_intViewedPages != null)
                {
                    this.m_intViewedPages.Clear();
                }
                if (this.m_intLoaded != null)
                {
                    this.m_intLoaded.Clear();
                }
                if (this.m_imgDragThumbnail != null)
                {
                    this.m_imgDragThumbnail.Dispose();
                    this.m_imgDragThumbnail = null;
                }
                this.f_pvRemoveThumbsEventsHandlers();
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "Close", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
        }
        #endregion

        #region IDisposable Members

        #region Dispose
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose runs once. The flag is set at the end even after an error, so later calls
            // return here.
            if (this.m_blnDisposeAlreadyCalled) return;
            // Close runs first, while the lists, grid and timer are still referenced.
            this.Close();
            try
            {
                // The editor's receiver is captured before the editor reference is cleared, so the
                // comparison below can tell whether m_pdrReceiver was adopted from the editor.
                PushDataReceiver pdrEditorReceiver = (this.m_icImageControl != null && this.m_icImageControl.ConnectionManager != null) ? this.m_icImageControl.ConnectionManager.DataReceiver : null;
                this.Loaded -= new RoutedEventHandler(this.ImgThumbnails_Loaded);
                this.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.ImgThumbnails_MouseLeftButtonDown));
                this.MouseMove -= new MouseEventHandler(this.ImgThumbnails_MouseMove);
                this.MouseLeftButtonUp -= new MouseButtonEventHandler(this.ImgThumbnails_MouseLeftButtonUp);
                if (this.m_svwThumbnails != null)
                {
                    this.m_svwThumbnails.SizeChanged -= new SizeChangedEventHandler(ThumbnailsViewer_SizeChanged);
                }
                if (this.m_intSelected != null)
                {
                    this.m_intSelected = null;
                }
                if (this.m_intViewedPages != null)
                {
                    this.m_intViewedPages = null;
                }
                if (this.m_intLoaded != null)
                {
                    this.m_intLoaded = null;
                }
                if (this.m_cnvThumbOperation != null)
                {
                    this.m_cnvThumbOperation.Children.Clear();
                    this.m_cnvThumbOperation = null;
                }
                if (this.m_svwThumbnails != null)
                {
                    this.m_svwThumbnails = null;
                }
                if (this.m_brdSLMainContainer != null)
                {
                    // Detaches the template's content from the outer border.
                    this.m_brdSLMainContainer.Child = null;
                }
                if (this.m_icSLThumbnails != null)
                {
                    this.m_icSLThumbnails = null;
                }
                if (this.m_icImageControl != null)
                {
                    m_icImageControl.PageChanged -= new ImgEdit.PageChangedDelegate(this.f_pvPageChanged);
                    m_icImageControl.PageDisplayed -= new ImgEdit.PageDisplayedDelegate(this.f_pvPageDisplayed);
                    m_icImageControl.ImageChanged -= new ImgEdit.ImageChangedDelegate(this.f_pvSelectedIndex_Changed);
                    m_icImageControl.ImageLoaded -= new ImgEdit.ImageLoadedEventHandler(this.f_pvImageLoaded);
                    m_icImageControl.ImageClosed -= new ImgEdit.ImageClosedEventHandler(this.f_pvImageClosed);
                    m_icImageControl.ConnectionStatusChanged -= new ImgEdit.ConnectionStatusChangedEventHandler(this.f_pvConnectionPushEventHandler);
                    if (this.m_icImageControl.ICActualImage != null)
                    {
                        this.m_icImageControl.ICActualImage.SLPageChanged -= new CyraNia.Imaging.ICImage.SLPageChangedDelegate(this.f_pvImagePageChanged);
                    }
                    this.m_icImageControl = null;
                }
                if (this.m_tmrDispatcher != null)
                {
                    this.m_tmrDispatcher.Tick -= f_pvViewPages;
                    if (this.m_tmrDispatcher.IsEnabled)
                        this.m_tmrDispatcher.Stop();
                    this.m_tmrDispatcher = null;
                }

                #region Reset LicenseClient & Preview

                // The license client is created only with a debugger attached, so the same check
                // guards its cleanup.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    if (this.m_LicenseClient != null)
                    {
                        this.m_LicenseClient.SignedIn -= new EventHandler<EventArgs>(m_LicenseClient_SignedIn);
                        this.m_LicenseClient.SignInFailed -= new EventHandler<ClientEventArgs>(m_LicenseClient_SignInFailed);
                        this.m_LicenseClient.UserJoined -= new EventHandler<MessageEventArgs>(m_LicenseClient_UserJoined);

                        if (this.m_LicenseClient.IsSignedIn)
                            this.m_LicenseClient.SignOut();

                        this.m_LicenseClient = null;
                    }
                }
                #endregion

                if(this.m_pdrReceiver != null && this.m_pdrReceiver != pdrEditorReceiver)
                {
                    // The error handler is removed before closing, so the shutdown does not raise
                    // ConnectionError. Close failures are ignored and Dispose still runs.
                    this.m_pdrReceiver.ConnectionError -= this.Pusher_ConnectionError;
                    try
                    {
                        this.m_pdrReceiver.Close();
                    }
                    catch
                    {
                    }
                    this.m_pdrReceiver.Dispose();
                    this.m_pdrReceiver = null;
                }
                // The processor and receiver are disposed only when this control created them,
                // not when they came from the editor's connection manager.
                this.f_pvDisposeConnection();
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "ImgThumbnails", "Dispose", ex.Message);
                    this.f_pvLastError(ex.Message);
                }
            }
            this.m_blnDisposeAlreadyCalled = true;
        }
        #endregion

        #endregion

        #region Properties
        #region Connection

        #region WebServiceURL
        /// <summary>
        /// Gets or sets the image manager web service url.
        /// </summary>
        /// <value>The web service URL.</value>
        [Description("Gets or sets the image manager web service url.")]
        [Category("ImgThumbnails Connection")]
        public string WebServiceURL
        {
            get
            {
                return this.m_strWebServiceURL;
            }
            
            set
            {
                // Read only when this control creates its own receiver, so a new URL takes effect
                // on the next connection.
                this.m_strWebServiceURL = value;
            }
        }
        #endregion
        #endregion

        #region File

        #region ImageFileStream
        /// <summary>
        /// Gets or sets the image file stream.
        /// </summary>
        /// <value>The image file stream.</value>
        [Description("Gets or sets the image file stream.")]
        [Category("ImgThumbnails")]
        public FileStream ImageFileStream
        {
            get
            {
                return this.m_fsImageFileStream;
            }

            set
            {
                // Consumed and set back to null by the parameterless LoadThumbnails.
                this.m_fsImageFileStream = value;
            }
        }
        #endregion

        #region ServerFilesFolder
        /// <summary>
        /// Gets the configured server files folder.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets the configured server files folder.")]
        public string ServerFilesFolder
        {
            get
            {
                return this.m_strServerFilesFolder;
            }
        }
        /// <summary>
        /// Set from the folder path in the server's connection-start message. There is no public
        /// setter.
        /// </summary>
        private void f_pvServerFilesFolder(string Value)
        {
            this.m_strServerFilesFolder = Value;
        }
        #endregion
        #endregion

        #region Appearance

        #region ImgEditComponent
        /// <summary>
        /// Gets or sets the ImgEdit container component.
        /// </summary>
        /// <value>The img edit component.</value>
        [Description("Gets or sets the ImgEdit container component.")]
        [Category("ImgThumbnails")]
        public ImgEdit ImgEditComponent
        {
            get
            {
                return this.m_icImageControl;
            }

            set
            {
                // Assigning the editor runs processor initialization at once, which subscribes to
                // the editor's events and adopts its processor when it has one.
                this.m_icImageControl = value;
                this.f_pvInitializeProcessor();
            }
        }
        #endregion

		#region ThumbnailSize
		/// <summary>
		/// Gets or sets the displayed image thumbnails size.
		/// </summary>
		/// <value>The size of the thumbnail.</value>
		[Description("Gets or sets the displayed image thumbnails size.")]
		[Category("ImgThumbnails")]
		public Size ThumbnailSize
		{
			get
			{
				return (this.m_szThumbnailSize);
			}

			set
			{
				// Applies to thumbs built afterwards and to the size sent with later requests.
				// Existing thumbs keep their size.
				this.m_szThumbnailSize = value;
			}
		}
		#endregion

		#region DrawAnnotations
		/// <summary>
		/// Gets or sets the draw annotations on image thumbnail value.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [draw annotations]; otherwise, <c>false</c>.
		/// </value>
		[Description("Gets or sets the draw annotations on image thumbnail value.")]
		[Category("ImgThumbnails")]
		public bool DrawAnnotations
		{
			get
			{
				return (this.m_blnDrawAnnotations);
			}

			set
			{
				// Read when each request is built, so a change affects the next thumbnails the
				// server renders.
				this.m_blnDrawAnnotations = value;
			}
		}
		#endregion

		#region SelectedThumbnail
		/// <summary>
		/// Gets or sets the selected index position of the selected image thumbnail.
		/// </summary>
		/// <value>The selected thumbnail.</value>
		[Description("Gets or sets the selected index position of the selected image thumbnail.")]
		[Category("ImgThumbnails")]
		[DefaultValue(0)]
		public int SelectedThumbnail
		{
			get
			{
				return (this.m_intSelectedThumb);
			}

			set
			{
				try
				{
                    // Values outside the built thumbs are ignored. For a valid value the previous
                    // primary thumb is deselected, and f_pvUpdateSelectedThumbnail marks the new
                    // one, resets the selection list and scrolls to it.
                    if (this.m_icSLThumbnails != null && value > -1 && value < this.m_icSLThumbnails.Count)
                    {
                        if (this.m_intSelectedThumb > -1 && this.m_intSelectedThumb != value)
                        {
                            this.m_icSLThumbnails[this.m_intSelectedThumb].Thumbnail.ThumbnailIsSelected = false;
                        }
                        this.m_intSelectedThumb = value;
                        this.f_pvUpdateSelectedThumbnail(value);
                    }
				}
				catch (Exception ex)
				{
					if (this.ErrorOccurred != null)
					{
						this.ErrorOccurred(this, "ImgThumbnails", "SelectedImageThumbIndex", ex.Message);
                        this.f_pvLastError(ex.Message);
					}
				}
			}
		}
		#endregion

		#region SelectedThumbnails
		/// <summary>
		/// Gets the collection of the selected image thumbnails index positions.
		/// </summary>
		/// <value>The selected image thumbnails.</value>
		[Category("ImgThumbnails")]
		[Description("Gets the collection of the selected image thumbnails index positions.")]
		public List<int> SelectedThumbnails
		{
			get
			{
				// Returns the internal list itself, which is null before the first generation and
				// replaced by a new list on each one.
				return (this.m_intSelected);
			}
		}
		#endregion

		#region ThumbnailDefaultCaptionText
		/// <summary>
		/// Gets or sets the image thumbnails default caption text.
		/// </summary>
		/// <value>The thumbnail default caption text.</value>
		[Category("ImgThumbnails")]
		[Description("Gets or sets the image thumbnails default caption text.")]
		[DefaultValue("")]
		public string DefaultThumbnailCaption
		{
			get
			{
				return this.m_strThumbDefaultCaptionText;
			}

			set
			{
				// Prefixed to every caption when the thumbs are built, for example "Page " before
				// the number.
				this.m_strThumbDefaultCaptionText = value;
			}
		}
		#endregion

		#region ShowCaptionNumbers
		/// <summary>
		/// Gets or sets the display of the caption numbers.
		/// </summary>
		/// <value>The show caption numbers.</value>
		[DefaultValue(true)]
		[Description("Gets or sets the display of the caption numbers.")]
		[Category("ImgThumbnails")]
		public bool ShowCaptionNumbers
		{
			get
			{
				return (this.m_blnShowCaptionNumbers);
			}

			set
			{
				// When false, captions contain only the default caption text.
				this.m_blnShowCaptionNumbers = value;
			}
		}
		#endregion

		#region CaptionStartNumber
		/// <summary>
		/// Gets or sets the image thumbnails starting caption number.
		/// </summary>
		/// <value>The caption start number.</value>
		[Description("Gets or sets the image thumbnails starting caption number.")]
		[Category("ImgThumbnails")]
		[DefaultValue(0)]
		public int CaptionStartNumber
		{
			get
			{
				return (this.m_intCaptionStartNumber);
			}

			set
			{
				// Only captions of thumbs built after the change use the new start number.
				this.m_intCaptionStartNumber = value;
			}
		}
		#endregion

		#region ThumbnailsCount
		/// <summary>
		/// Page count from the last load, known from the server's first reply or the editor even
		/// before all thumbnails have arrived.
		/// </summary>
		[DefaultValue(0)]
		[Category("ImgThumbnails")]
		[Description("Gets the number of thumbnails of the loaded image.")]
		public int ThumbnailsCount
		{
			get
			{
				return (this.m_intPageCount);
			}
		}
		#endregion

		#region ThumbnailsOrientation
		/// <summary>
		/// Gets or sets the thumbnails display layout orientation.
		/// </summary>
		/// <value>The thumbnails orientation.</value>
		[Description("Gets or sets the thumbnails display layout orientation.")]
		[Category("ImgThumbnails")]
		[DefaultValue(0)]
		public DisplayLayout ThumbnailsOrientation
		{
			get
			{
				return (this.m_UserControlLayout);
			}

			set
			{
				// The new layout is used by the next generation or viewport resize. Thumbs already
				// placed are not rearranged here.
				this.m_UserControlLayout = value;
			}
		}
		#endregion

		#region ThumbnailSelectionBorderColor
		/// <summary>
		/// Gets or sets the thumbnails selection border color.
		/// </summary>
		/// <value>The color of the thumbnail.</value>
		[Category("ImgThumbnails Appearance")]
		[Description("Gets or sets the thumbnails selection border color.")]
		public Color ThumbnailSelectionBorderColor
		{
			get
			{
				return (m_clThumbSelectionBorderColor);
			}

			set
			{
				this.m_clThumbSelectionBorderColor = value;
			}
		}
		#endregion

		#region ThumbnailBorderColor
		/// <summary>
		/// Gets or sets the thumbnails border color.
		/// </summary>
		/// <value>The color of the thumbnail border.</value>
		[Description("Gets or sets the thumbnails border color.")]
		[Category("ImgThumbnails Appearance")]
		public Color ThumbnailBorderColor
		{
			get
			{
				return (this.m_clThumbBorderColor);
			}

			set
			{
				// Used for both the normal border and the selected border brush of each thumb.
				this.m_clThumbBorderColor = value;
			}
		}
		#endregion

		#region ThumbnailBackground
		/// <summary>
		/// Gets or sets the thumbnails background color.
		/// </summary>
		/// <value>The color of the thumbnail background.</value>
		[Description("Gets or sets the thumbnails background color.")]
		[Category("ImgThumbnails Appearance")]
		public Color ThumbnailBackground
		{
			get
			{
				return (this.m_clThumbBackground);
			}

			set
			{
				this.m_clThumbBackground = value;
			}
		}
		#endregion

		#region ThumbnailSelectionThickness
		/// <summary>
		/// Gets or sets the thumbnails selection thickness.
		/// </summary>
		/// <value>The thickness of the thumbnail selection.</value>
		[Description("Gets or sets the thumbnails selection thickness.")]
		[Category("ImgThumbnails Appearance")]
		public Thickness ThumbnailSelectionThickness
		{
			get
			{
				return (this.m_thkThumbSelectionThickness);
			}

			set
			{
				// Applied to each thumb's border when the thumbs are generated.
				this.m_thkThumbSelectionThickness = value;
			}
		}
		#endregion

		#region ThumbnailHighlightColor
		/// <summary>
		/// Gets or sets the thumbnails highlight color.
		/// </summary>
		/// <value>The color of the thumbnail highlight.</value>
		[Description("Gets or sets the thumbnails highlight color.")]
		[Category("ImgThumbnails Appearance")]
		public Color ThumbnailHighlightColor
		{
			get
			{
				return (this.m_clThumbHighlightColor);
			}

			set
			{
				this.m_clThumbHighlightColor = value;
			}
		}
		#endregion

		#region ThumbnailCaptionForeground
		/// <summary>
		/// Gets or sets the thumbnails caption foreground.
		/// </summary>
		/// <value>The color of the thumbnail caption foreground.</value>
		[Description("Gets or sets the thumbnails caption foreground.")]
		[Category("ImgThumbnails Appearance")]
		public Color ThumbnailCaptionForeground
		{
			get
			{
				return (this.m_clThumbCaptionForeground);
			}

			set
			{
				this.m_clThumbCaptionForeground = value;
			}
		}
		#endregion
		#endregion

		#region LastError
		/// <summary>
		/// Gets the last error message.
		/// </summary>
		/// <value>The last error.</value>
		[Description("Gets the last error message.")]
		[Category("ImgThumbnails")]
		[DefaultValue(null)]
		public string LastError
		{
			get
			{
				// Holds the message of the last error reported through ErrorOccurred. It is set
				// only when ErrorOccurred has a handler, and it is never cleared.
				return this.m_strLastErrorMessage;
			}
		}
		private void f_pvLastError(string Error)
		{
			this.m_strLastErrorMessage = Error;
		}
		#endregion
		#endregion
		#endregion
	}
}
