using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// Represents the thumbnail child control.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class Thumbnail : Control, IDisposable
    {
        #region "Fields"
        /// <summary>
        /// Represents the control's Grid part.
        /// </summary>
        private Grid partGrid;
        /// <summary>
        /// Represents the control's Border part.
        /// </summary>
        private Border partBorder;
        /// <summary>
        /// Represents the control's Icon part.
        /// </summary>
        private Image partImage;
        /// <summary>
        /// Represents the control's TextBlock part.
        /// </summary>
        private TextBlock partTextBlock;
        /// <summary>
        /// Represents thumbnail margin canvas.
        /// </summary>
        private Canvas marginCanvas;
        /// <summary>
        /// Represents pressed element helper.
        /// </summary>
        private PressedElementHelper pressedElementHelper;
        /// <summary>
        /// Represents thumbnail bitmap image.
        /// </summary>
        private BitmapImage bitmapImage;
        /// <summary>
        /// Represents the thumbnail index.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// Represents the select state.
        /// </summary>
        private bool isSelected = false;
        /// <summary>
        /// Represents the thumbnail caption.
        /// </summary>
        private string captionText = String.Empty;
        /// <summary>
        /// Represents highlight color brush.
        /// </summary>
        private SolidColorBrush highlightColorBrush = new SolidColorBrush(Colors.Transparent);
        /// <summary>
        /// Represents thumbnail back color.
        /// </summary>
        private SolidColorBrush backColor = new SolidColorBrush(Colors.LightGray);
        /// <summary>
        /// Represents selection border thickness.
        /// </summary>
        private Thickness selectionThickness = new Thickness(2); 
        /// <summary>
        /// Represents selection border color.
        /// </summary>
        private SolidColorBrush selectionBorderColor = new SolidColorBrush(Colors.Black);
        /// <summary>
        /// Represents border color.
        /// </summary>
        private SolidColorBrush borderColor = new SolidColorBrush(Colors.Black);
        /// <summary>
        /// Represents thumbnail caption foreground.
        /// </summary>
        private SolidColorBrush captionForeground = new SolidColorBrush(Colors.Black);
        /// <summary>
        /// Represents the thumbnail icon byte data.
        /// </summary>
        private byte[] iconData = null;
        /// <summary>
        /// Represents thumbnail object.
        /// </summary>
        private ThumbnailObject thumbnailObject = null;
        /// <summary>
        /// Represents the highlight state.
        /// </summary>
        private bool isHighlighted = false;
        /// <summary>
        /// Represents the drop state.
        /// </summary>
        private bool isDropped = false;
        /// <summary>
        /// Represents object current position while mouse holded.
        /// </summary>
        private System.Windows.Point currentPosition;
        /// <summary>
        /// Represents the serialized drop data.
        /// </summary>
        private string serializedDropData;
        /// <summary>
        /// Represents thumbnail drop data.
        /// </summary>
        private byte[] dropData;
        #endregion
        /// <summary>
        /// Represents the drag start delay time.
        /// </summary>
        private int dragStartDelay = 1000;
        /// <summary>
        /// Raised when the thumbnail gets selected.
        /// </summary>
        internal event ThumbnailSelectedHandler ThumbnailSelected;
        /// <summary>
        /// Raised when the thumbnail gets unselected.
        /// </summary>
        internal event ThumbnailUnselectedHandler ThumbnailUnselected;
        /// <summary>
        /// Raised when the thumbnail is double clicked.
        /// </summary>
        internal event ThumbnailDoubleClickedHandler ThumbnailDoubleClicked;
        /// <summary>
        /// Raised when the thumbnail is clicked.
        /// </summary>
        internal event ThumbnailClickedHandler ThumbnailClicked;
        /// <summary>
        /// Raised when the right mouse button is pressed on the thumbnail.
        /// </summary>
        internal event ThumbnailContextMenuHandler ThumbnailContextMenu;
        /// <summary>
        /// Raised when the mouse enters the thumbnail.
        /// </summary>
        internal event ThumbnailMouseEnteredHandler ThumbnailMouseEntered;
        /// <summary>
        /// Raised when the mouse leaves the thumbnail.
        /// </summary>
        internal event ThumbnailMouseLeftHandler ThumbnailMouseLeft;
        /// <summary>
        /// Raised when the thumbnail is pressed and held.
        /// </summary>
        internal event ThumbnailHoldingHandler ThumbnailHolding;

        static Thumbnail()
        {
            // Points the default style lookup at this type so the theme template supplying
            // PART_Grid, PART_Border, PART_Image and PART_TextBlock is found.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Thumbnail), new FrameworkPropertyMetadata(typeof(Thumbnail)));
        }

        #region "Constructor"
        /// <summary>
        /// Default Constructor of the custom control.
        /// </summary>
        public Thumbnail()
            : base()
        {
            // setting default style key for the control.
            this.DefaultStyleKey = typeof(Thumbnail);

            // adding thumbnail loaded event handler.
            this.Loaded += new System.Windows.RoutedEventHandler(Thumbnail_Loaded);
        }
        #endregion
        #region "Event Handlers"
        /// <summary>
        /// Represents thumbnail control loaded event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Thumbnail_Loaded(object sender, RoutedEventArgs e)
        {
            // alingning content alignment.
            this.FlowDirection = FlowDirection.LeftToRight;

            // Everything below is wired only when the template has been applied before Loaded; if
            // Loaded runs first, no canvas exists and no mouse event of this tile is ever raised.
            if (partGrid != null)
            {
                // creating thumbnail margin canvas.
                marginCanvas = new Canvas();
                // background color.
                marginCanvas.Background = Helper.GetSolidColorFromHex("#607B8B");
                // making rectangle visible.
                if (partGrid.Width > 0)
                {
                    // assigning default rectangle width.
                    marginCanvas.Width = partGrid.Width;
                }
                // Assumes partTextBlock is non-null whenever partGrid is; OnApplyTemplate throws
                // unless all four parts are found, so both are set together. The canvas covers the
                // grid minus the caption strip, e.g. grid 120 high and caption 20 high gives a 100
                // high hit area; a zero or negative difference leaves the canvas height unset.
                if ((partGrid.Height - partTextBlock.Height) > 0)
                {
                    // assigning default rectangle height.
                    marginCanvas.Height = (partGrid.Height - partTextBlock.Height);
                }
                // top alignment.
                marginCanvas.VerticalAlignment = VerticalAlignment.Top;
                // hand cursor.
                marginCanvas.Cursor = Cursors.Hand;
                // index tag.
                marginCanvas.Tag = index;

                // double click helper.
                DoubleClickHelper doubleClickHelper = new DoubleClickHelper(marginCanvas);
                // element pressed helper.
                pressedElementHelper = new PressedElementHelper(marginCanvas);

                // double clicked event.
                doubleClickHelper.DoubleClicked += m_ObjectDoubleClicked;
                // element pressed event.
                pressedElementHelper.ElementPressed += m_ObjectPressed;
                // drag delay.
                pressedElementHelper.Delay = dragStartDelay;

                // mouse event handlers.
                marginCanvas.MouseLeftButtonUp += m_ObjectClicked;
                marginCanvas.MouseLeftButtonDown += m_ObjectLeftButtonDown;
                // All input is taken from the overlay canvas, not from the control itself, so
                // clicks on the caption strip below the canvas neither select nor raise events.
                marginCanvas.MouseRightButtonDown += m_ObjectRightButtonDown;
                marginCanvas.MouseEnter += m_MouseEnter;
                marginCanvas.MouseLeave += m_MouseLeave;

                // adding canvas to the grid.
                partGrid.Children.Add(marginCanvas);
            }
            if (partBorder != null)
            {
                // default background color.
                partBorder.Background = this.backColor;
                // default border color.
                partBorder.BorderBrush = this.borderColor;
            }
            if (partTextBlock != null)
            {
                partTextBlock.Foreground = captionForeground;
            }
            // assigning thumbnail text if provided.
            if (partTextBlock != null)
            {
                // thumbnail caption.
                partTextBlock.Text = this.captionText;
            }

            // processing control state.
            ProcessControlState();
        }
        #endregion
        #region "Classes Methods"
        /// <summary>
        /// Called when the System.Windows.Controls.ControlTemplate changes.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // calling base class methods.
            base.OnApplyTemplate();
            // getting required control from the ControlTemplate.
            this.partGrid = this.GetTemplateChild("PART_Grid") as Grid;
            // Each required part throws when absent, so a template lacking any of the four parts
            // fails at apply time instead of leaving null parts to be hit later.
            if (this.partGrid == null)
            {
                throw new Exception("Part missing.");
            }
            partBorder = this.GetTemplateChild("PART_Border") as Border;
            if (this.partBorder == null)
            {
                throw new Exception("Part missing.");
            }
            partImage = this.GetTemplateChild("PART_Image") as Image;
            if (this.partImage == null)
            {
                throw new Exception("Part missing.");
            }
            partTextBlock = this.GetTemplateChild("PART_TextBlock") as TextBlock;
            if (this.partTextBlock == null)
            {
                throw new Exception("Part missing.");
            }
        }
        #endregion
        #region "Internal Events Handlers"
        /// <summary>
        /// Object clicked event handler.
        /// </summary>
        private void m_ObjectClicked(object sender, MouseButtonEventArgs e)
        {
            // checking thumbnail clicked.
            if (ThumbnailClicked != null)
            {
                // area clicked.
                ThumbnailClicked(this);
            }

            // Every left-button release flips selection, so the two clicks of a double-click
            // select and then unselect the tile. ThumbnailClicked is raised before the flip, so
            // its handlers still see the old IsSelected value.
            if (isSelected == false)
            {
                // setting selected state.
                IsSelected = true;
                // thumbnail selected.
                if (ThumbnailSelected != null)
                {
                    // Raised after IsSelected has already redrawn the border, so handlers see the
                    // new state on screen.
                    ThumbnailSelected(this);
                }
                if (ThumbnailClick != null) ThumbnailClick(this);
            }
            else
            {
                // setting unselected state.
                IsSelected = false;
                // thumbnail unselected.
                if (ThumbnailUnselected != null)
                {
                    ThumbnailUnselected(this);
                }
                if (ThumbnailSelectionClick != null) ThumbnailSelectionClick(this);
            }
        }
        /// <summary>
        /// Object right mouse button down event handler.
        /// </summary>
        private void m_ObjectRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // checking thumbnail context menu request.
            if (ThumbnailContextMenu != null)
            {
                // area clicked.
                ThumbnailContextMenu(this);
            }
            if (ThumbnailMouseRightButtonDown != null) ThumbnailMouseRightButtonDown(this);
        }
        /// <summary>
        /// Represents mouse leave event.
        /// </summary>
        private void m_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // adjusting border.
            if (partBorder != null)
            {
                // selection state.
                if (IsSelected)
                {
                    // changing border color to selection color.
                    partBorder.BorderThickness = selectionThickness;
                    // Leaving restores the border from IsSelected, not from what it was before
                    // entering, so any border set while hovering is overwritten here.
                    partBorder.BorderBrush = selectionBorderColor;
                }
                else
                {
                    // changing border color to default color.
                    partBorder.BorderThickness = new Thickness(1);
                    // Unselected tiles always fall back to a fixed thickness of 1, whatever
                    // SelectionThickness holds.
                    partBorder.BorderBrush = borderColor;
                }
            }
            // mouse left thumbnail raise.
            if (ThumbnailMouseLeft != null)
            {
                ThumbnailMouseLeft(this);
            }
            if (ThumbnailMouseLeave != null) ThumbnailMouseLeave(this);
        }
        /// <summary>
        /// Represents mouse enter event.
        /// </summary>
        private void m_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // adjusting border.
            if (partBorder != null)
            {
                // changing border color to highlight color.
                partBorder.BorderBrush = highlightColorBrush;
                // The hover border is always one unit wider on each side than the selection
                // border, e.g. selection thickness 2 gives a hover thickness of 3, so hovering is
                // visible even on a selected tile.
                partBorder.BorderThickness = new Thickness(selectionThickness.Left + 1, selectionThickness.Top + 1, selectionThickness.Right + 1, selectionThickness.Bottom + 1);
            }
            // mouse entered thumbnail raise.
            if (ThumbnailMouseEntered != null)
            {
                ThumbnailMouseEntered(this);
            }
            if (ThumbnailMouseEnter != null) ThumbnailMouseEnter(this);
        }
        #endregion
        #region "Public Events Raisers"
        /// <summary>
        /// Represents thumbnail double clicked event.
        /// </summary>
        private void m_ObjectDoubleClicked(FrameworkElement fleSender)
        {
            // checking thumbnail double clicked.
            if (ThumbnailDoubleClicked != null)
            {
                ThumbnailDoubleClicked(this);
            }
            if (ThumbnailMouseDoubleClick != null) ThumbnailMouseDoubleClick(this);
        }
        /// <summary>
        /// Represents thumbnail pressed and held event.
        /// </summary>
        private void m_ObjectPressed(FrameworkElement e)
        {
            // checking thumbnail holding.
            if (ThumbnailHolding != null)
            {
                ThumbnailHolding(this);
            }
            if (ThumbnailDragStarted != null) ThumbnailDragStarted(this);
        }
        #endregion
        #region "Thumbnail Properties"
        /// <summary>
        /// Represents thumbnail icon data.
        /// </summary>
        internal byte[] IconData
        {
            get
            {
                return this.iconData;
            }
        }
        /// <summary>
        /// Represents object current position while mouse holded.
        /// </summary>
        internal System.Windows.Point CurrentPosition
        {
            get
            {
                return this.currentPosition;
            }
            set
            {
                currentPosition = value;
            }
        }
        /// <summary>
        /// Represents thumbnail index.
        /// </summary>
        internal int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                index = value;
            }
        }
        /// <summary>
        /// Represents selection state.
        /// </summary>
        internal bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                // Setting the value always redraws the border, even when it is unchanged, and
                // raises neither ThumbnailSelected nor ThumbnailUnselected; only a click raises
                // those.
                isSelected = value;

                // processing control state.
                ProcessControlState();
            }
        }
        /// <summary>
        /// Represents thumbnail text.
        /// </summary>
        internal string Caption
        {
            get
            {
                return this.captionText;
            }
            set
            {
                captionText = value;

                // Before the template is applied only the field is stored; Thumbnail_Loaded copies
                // it into the text block later.
                if (partTextBlock != null)
                {
                    // thumbnail caption.
                    partTextBlock.Text = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the serialized drop data property.
        /// </summary>
        internal string SerializedDropData
        {
            get
            {
                return this.serializedDropData;
            }
            set
            {
                serializedDropData = value;
            }
        }
        /// <summary>
        /// Represents thumbnail drop data.
        /// </summary>
        internal byte[] DropData
        {
            get
            {
                return this.dropData;
            }
            set
            {
                dropData = value;
            }
        }
        /// <summary>
        /// Represents thumbnail object.
        /// </summary>
        internal ThumbnailObject ThumbnailItem
        {
            get
            {
                return this.thumbnailObject;
            }
            set
            {
                thumbnailObject = value;
            }
        }
        /// <summary>
        /// Represents drop state.
        /// </summary>
        internal bool IsDropped
        {
            get
            {
                return this.isDropped;
            }
            set
            {
                isDropped = value;
            }
        }
        /// <summary>
        /// Represents highlight state.
        /// </summary>
        internal bool IsHighlighted
        {
            get
            {
                return this.isHighlighted;
            }
            set
            {
                isHighlighted = value;

                // updating border.
                if (value)
                {
                    // object is highlighted.
                    if (marginCanvas != null)
                    {
                        // changing border color to highlight color.
                        partBorder.BorderBrush = highlightColorBrush;
                        // thick border for zero size.
                        partBorder.BorderThickness = new Thickness(selectionThickness.Left + 1, selectionThickness.Top + 1,
                        selectionThickness.Right + 1, selectionThickness.Bottom + 1);
                    }
                }
                else
                {
                    // object is not highlighted.
                    if (marginCanvas != null)
                    {
                        // Un-highlighting restores the same look as ProcessControlState; both
                        // branches must stay in step with it and with the mouse-leave handler.
                        if (!IsSelected)
                        {
                            // changing border color to default color.
                            partBorder.BorderBrush = borderColor;
                            // thin border.
                            partBorder.BorderThickness = new Thickness(1);
                        }
                        else
                        {
                            // selection border thickness.
                            partBorder.BorderThickness = selectionThickness;
                            // changing border color to selection color.
                            partBorder.BorderBrush = selectionBorderColor;
                        }
                    }
                }
            }
        }
        #endregion
        #region "Public properties"
        /// <summary>
        /// Gets or sets the highlight color brush.
        /// </summary>
        [Category("Thumbnail Appearance")]
        [Description("Gets or sets the highlight color brush.")]
        public SolidColorBrush HighLightColorBrush
        {
            get
            {
                return highlightColorBrush;
            }
            set
            {
                highlightColorBrush = value;
            }
        }
        /// <summary>
        /// Gets or sets the thumbnail back color.
        /// </summary>
        [Category("Thumbnail Appearance")]
        [Description("Gets or sets the thumbnail back color.")]
        public SolidColorBrush BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;

                // Before the template is applied only the field is stored; Thumbnail_Loaded
                // applies it to the border later.
                if (partBorder != null)
                {
                    // default background color.
                    partBorder.Background = backColor;
                }
            }
        }
        /// <summary>
        /// Gets or sets the thumbnail selection border thickness.
        /// </summary>
        [Category("Thumbnail Appearance")]
        [Description("Gets or sets the thumbnail back color.")]
        public Thickness SelectionThickness
        {
            get
            {
                return selectionThickness;
            }
            set
            {
                selectionThickness = value;

                // An unselected tile keeps its thickness of 1, so the new value shows only once
                // the tile is selected or redrawn.
                if (partBorder != null)
                {
                    // checking selection state.
                    if (IsSelected)
                    {
                        // selection border thickness.
                        partBorder.BorderThickness = selectionThickness;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the thumbnail selection border color.
        /// </summary>
        [Category("Thumbnail Appearance")]
        [Description("Gets or sets the thumbnail selection border color.")]
        public SolidColorBrush SelectionBorderColor
        {
            get
            {
                return selectionBorderColor;
            }
            set
            {
                selectionBorderColor = value;

                // checking selection state.
                if (partBorder != null && IsSelected)
                {
                    // Applied at once only while selected; otherwise the brush is used on the next
                    // selection.
                    partBorder.BorderBrush = selectionBorderColor;
                }
            }
        }
        /// <summary>
        /// Gets or sets the thumbnail border color.
        /// </summary>
        [Category("Thumbnail Appearance")]
        [Description("Gets or sets the thumbnail border color.")]
        public SolidColorBrush BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;

                // Applied at once only while unselected, so a selected tile keeps its selection
                // brush.
                if (partBorder != null)
                {
                    // checking selection state.
                    if (!IsSelected)
                    {
                        // default border color.
                        partBorder.BorderBrush = borderColor;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the thumbnail caption foreground.
        /// </summary>
        [Category("Thumbnail Appearance")]
        [Description("Gets or sets the thumbnail caption foreground.")]
        public SolidColorBrush CaptionForeground
        {
            get
            {
                return captionForeground;
            }
            set
            {
                captionForeground = value;

                // caption foreground color.
                if (partTextBlock != null)
                {
                    partTextBlock.Foreground = captionForeground;
                }
            }
        }
        /// <summary>
        /// Gets or sets the drag start delay time.
        /// </summary>
        [Category("Thumbnail")]
        [Description("Gets or sets the drag start delay time.")]
        public int DragStartDelay
        {
            get
            {
                return dragStartDelay;
            }
            set
            {
                // validation alredy set in helper class.
                dragStartDelay = value;
                // The helper exists only after Thumbnail_Loaded; until then the value is stored
                // and handed over there.
                if (pressedElementHelper != null)
                {
                    pressedElementHelper.Delay = dragStartDelay;
                }
            }
        }
        #endregion
        #region "Thumbnail Methods"
        /// <summary>
        /// Represents processing control state
        /// while loading control.
        /// </summary>
        private void ProcessControlState()
        {
            // adjusting border.
            if (partBorder != null)
            {
                // selection state.
                if (IsSelected)
                {
                    // selection border thickness.
                    partBorder.BorderThickness = selectionThickness;
                    // changing border color to selection color.
                    partBorder.BorderBrush = selectionBorderColor;
                }
                else
                {
                    // thin border.
                    partBorder.BorderThickness = new Thickness(1);
                    // changing border color to default color.
                    partBorder.BorderBrush = borderColor;
                }
            }
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// Represents loading the thumbnail icon from byte data.
        /// </summary>
        internal void LoadIcon(byte[] value)
        {
            // assining sput data.
            iconData = value;

            // bitmpa image.
            MemoryStream ms = new MemoryStream(value);
            // The stream is disposed in finally even when decoding throws. With OnLoad caching the
            // image is fully read during EndInit, so closing the stream afterwards does not affect
            // the shown image. A null array throws from the MemoryStream constructor before
            // iconData is used, yet after iconData has already been replaced.
            try
            {
                // bitmap image.
                bitmapImage = new BitmapImage();
                // initialize.
                bitmapImage.BeginInit();
                // loading options.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                // image stream.
                bitmapImage.StreamSource = ms;
                // end initialization
                bitmapImage.EndInit();
                // assigning image source.
                partImage.Source = bitmapImage;

                // adjusting aspect ration.
                partImage.Stretch = Stretch.Uniform;

                // cleanup bitmapimage.
                bitmapImage = null;

                // drop completed.
                isDropped = true;
            }
            finally
            {
                // disposing stream.
                ms.Dispose();
            }
        }
        /// <summary>
        /// Represnts a boolean result, indicating if the point
        /// is inside actual control area.
        /// basically real dimensions of the thumbnail object.
        /// </summary>
        internal bool ContainsPoint(System.Windows.Point p)
        {
            // checking if value is greater than c.x.
            if (p.X > Margin.Left)
            {
                // checking if value is smaller than ole.BodyWidth + c.x.
                if (p.X < (Margin.Left + ActualWidth))
                {
                    // checking if value is greater than c.y.
                    if (p.Y > Margin.Top)
                    {
                        // checking if value is smaller than ole.BodyHeight + c.y.
                        if (p.Y < (Margin.Top + ActualHeight))
                        {
                            // Bounds are exclusive, so a point exactly on an edge is outside. The
                            // test compares the point with Margin and the actual size, so p must
                            // be in the coordinates of the parent that positions the tile by
                            // Margin; e.g. Margin.Left 10 and width 100 accept X from just above
                            // 10 to just below 110.
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Releases the resources consumed by the object.
        /// </summary>
        public void Dispose()
        {
            // The managed release runs here; the finalizer is suppressed since this type declares
            // none that needs to run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases all resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only event handler detaching and reference clearing happen here; nothing is released
            // when called with false.
            if (disposing)
            {
                if (bitmapImage != null)
                {
                    bitmapImage = null;
                }
                if (marginCanvas != null)
                {
                    // Only the canvas mouse handlers are detached; the double-click and pressed
                    // helpers keep their subscriptions.
                    marginCanvas.MouseLeftButtonUp -= m_ObjectClicked;
                    marginCanvas.MouseRightButtonDown -= m_ObjectRightButtonDown;
                    marginCanvas.MouseEnter -= m_MouseEnter;
                    marginCanvas.MouseLeave -= m_MouseLeave;
                }
                if (iconData != null)
                {
                    iconData = null;
                }
                if (thumbnailObject != null)
                {
                    thumbnailObject = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// These delegates live inside Thumbnail and are internal, so only code in the same
        /// assembly can subscribe to the tile's events.
        /// </summary>
        internal delegate void ThumbnailDoubleClickedHandler(object sender);
        internal delegate void ThumbnailMouseEnteredHandler(Thumbnail sender);
        internal delegate void ThumbnailMouseLeftHandler(Thumbnail sender);
        internal delegate void ThumbnailContextMenuHandler(object sender);
        internal delegate void ThumbnailClickedHandler(object sender);
        internal delegate void ThumbnailHoldingHandler(object sender);
        internal delegate void ThumbnailSelectedHandler(object sender);
        internal delegate void ThumbnailUnselectedHandler(object sender);
    }
}
