namespace CyraNia.SL.Imaging.Annotations {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Resources;
    using CyraNia.SL.Utilities;

    /// <summary>
    /// Container for an Annotation
    /// </summary>
    internal sealed partial class AnnotationContainer : UserControl, IDisposable {
        /// <summary>
        /// Resource key of the style applied to the container thumb.
        /// </summary>
        private const string ContainerStyleKey = "ContainerStyle";

        /// <summary>
        /// The z-order index given to the last container that was moved.
        /// </summary>
        internal static int ZOrderIndex;

        private Thumb container = new Thumb();
        private Grid grid;
        private Border border;
        private Grid contentGrid = new Grid();
        private List<Thumb> resizeThumbs = new List<Thumb>();
        private Canvas parentCanvas;
        private bool controlPartsVisible;
        private bool resizable = true;
        private double zoomFactor = 1;
        private AnnotationRotation annotationrotation;
        private string toolTipText = string.Empty;
        private double borderWidth = 1;
        private SolidColorBrush outlineBrush = new SolidColorBrush(Colors.Black);
        private SolidColorBrush fillBrush = new SolidColorBrush(Colors.White);
        private ICSize viewableSize = new ICSize(0, 0);
        private Point position = new Point(0, 0);
        private Point offset = new Point(0, 0);
        private ICSize containerSize = new ICSize(0, 0);
        private bool ignoreZoom;
        private DoubleClickHelper dblTapHelper;
        private bool m_Resizing;
        private bool locked;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationContainer"/> class.
        /// </summary>
        internal AnnotationContainer() {
            // The Loaded and Unloaded handlers are wired by the markup, so the parts are only
            // built once the control enters the tree. Until then the resize handle list is empty.
            this.InitializeComponent();

            // The thumb is the element that moves on the canvas. This control fills it, so a drag
            // anywhere on the annotation moves it.
            this.container.DragDelta += this.Container_DragDelta;
            this.container.DragStarted += this.Container_DragStarted;
            this.container.DragCompleted += this.m_Container_DragCompleted;
            this.container.Style = this.Resources[ContainerStyleKey] as Style;
            // The 10 pixel floor is also the limit the resize code keeps: a shrink is capped at
            // ActualHeight - MinHeight, and likewise for width.
            this.container.MinHeight = 10;
            this.container.MinWidth = 10;
        }

        /// <summary>
        /// Gets the thumb that holds the annotation.
        /// </summary>
        internal Thumb Container {
            get { return this.container; }
        }

        /// <summary>
        /// Gets the grid that holds the annotation content.
        /// </summary>
        public Grid ContentGrid {
            get { return this.contentGrid; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the viewable size is taken as is, without the zoom factor.
        /// </summary>
        internal bool IgnoreZoom {
            get { return this.ignoreZoom; }
            set { this.ignoreZoom = value; }
        }

        /// <summary>
        /// Gets or sets the viewable size.
        /// </summary>
        internal ICSize ViewableSize {
            // The field holds the size at the current zoom, and this getter gives it back without
            // the zoom. With zoom 2 and a stored 200 x 100, it returns 100 x 50.
            get {
                if (this.IgnoreZoom) {
                    return new ICSize(this.viewableSize.Width, this.viewableSize.Height);
                }

                // A zoom factor of zero gives infinite sizes here, because nothing guards the
                // division.
                return new ICSize(this.viewableSize.Width / this.zoomFactor, this.viewableSize.Height / this.zoomFactor);
            }

            // The setter stores the zoomed size. With zoom 1.5, a value of 100 x 40 is stored as
            // 150 x 60, which is what ZoomedSize and the layout code read.
            set {
                if (this.IgnoreZoom) {
                    this.viewableSize.Width = value.Width;
                    this.viewableSize.Height = value.Height;
                }
                else {
                    this.viewableSize.Width = value.Width * this.zoomFactor;
                    this.viewableSize.Height = value.Height * this.zoomFactor;
                }
            }
        }

        /// <summary>
        /// Gets the viewable size at the current zoom.
        /// </summary>
        internal Size ZoomedSize {
            // This gives the stored value without dividing. It is the size in screen pixels,
            // before any rotation swaps width and height.
            get { return new Size(this.viewableSize.Width, this.viewableSize.Height); }
        }

        /// <summary>
        /// Gets or sets the position, without the zoom factor.
        /// </summary>
        internal Point Position {
            // The position is also stored at the current zoom. With zoom 2 and a stored (300, 80),
            // this returns (150, 40). Setting (150, 40) stores (300, 80) again.
            get { return new Point(this.position.X / this.zoomFactor, this.position.Y / this.zoomFactor); }
            set { this.position = new Point(value.X * this.zoomFactor, value.Y * this.zoomFactor); }
        }

        /// <summary>
        /// Gets or sets the zoom factor.
        /// </summary>
        internal double ZoomFactor {
            get { return this.zoomFactor; }
            // Changing the zoom does not rescale the stored position or size. After a change, the
            // getters of Position and ViewableSize divide the old stored values by the new factor,
            // so set both again and call UpdatePosition.
            set { this.zoomFactor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the resize handles are shown.
        /// </summary>
        internal bool ShowControlParts {
            get {
                return this.controlPartsVisible;
            }

            // Before Loaded the handle list is empty, so only the flag changes. CreateResizeThumb
            // reads that flag when the handles are made later.
            set {
                if (value) {
                    this.ChangeControlPartsVisibility(Visibility.Visible);
                }
                else {
                    this.ChangeControlPartsVisibility(Visibility.Collapsed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the border.
        /// </summary>
        internal double BorderWidth {
            get { return this.borderWidth; }
            // The border width is read only when the parts are built. A change shows on the next
            // build.
            set { this.borderWidth = value; }
        }

        /// <summary>
        /// Gets or sets the brush of the border.
        /// </summary>
        internal SolidColorBrush OutlineBrush {
            get { return this.outlineBrush; }
            set { this.outlineBrush = value; }
        }

        /// <summary>
        /// Gets or sets the brush of the background.
        /// </summary>
        internal SolidColorBrush FillBrush {
            get { return this.fillBrush; }
            set { this.fillBrush = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the container can be resized.
        /// </summary>
        internal bool Resizable {
            get { return this.resizable; }
            set { this.resizable = value; }
        }

        /// <summary>
        /// Gets or sets the rotation.
        /// </summary>
        internal AnnotationRotation Rotation {
            get {
                return this.annotationrotation;
            }

            set {
                // A full turn looks the same as no turn, so it is stored as No. That keeps the
                // drag, resize and rotation switches down to four cases.
                if (value == AnnotationRotation.Full) {
                    this.annotationrotation = AnnotationRotation.No;
                    return;
                }

                this.annotationrotation = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the container is locked against moving.
        /// </summary>
        internal bool Locked {
            get { return this.locked; }
            set { this.locked = value; }
        }

        /// <summary>
        /// Gets or sets the tool tip text.
        /// </summary>
        internal string ToolTipText {
            get {
                return this.toolTipText;
            }

            set {
                // Null and empty both remove the tooltip instead of showing an empty one.
                this.toolTipText = value;

                if (string.IsNullOrEmpty(this.toolTipText)) {
                    ToolTipService.SetToolTip(this.container, null);
                    return;
                }

                ToolTipService.SetToolTip(this.container, this.toolTipText);
            }
        }

        /// <summary>
        /// Handles the Loaded event of the LayoutRoot control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e) {
            Grid ctrl = sender as Grid;

            this.grid = ctrl;

            // Loaded can run again when the control is added back to the tree. Clearing first
            // keeps the border and handles from being added twice.
            this.grid.Children.Clear();

            //create a new double click helper
            this.dblTapHelper = new DoubleClickHelper(this.grid);
            this.dblTapHelper.DoubleClicked += this.OnDoubleClicked;

            //Handles clicking the LayoutRoot
            this.grid.MouseLeftButtonDown += this.m_LayoutRoot_MouseLeftButtonDown;

            // Dispose removes the drag handlers, so they are added again here. Removing first
            // keeps them from being added twice.
            this.container.DragDelta -= this.Container_DragDelta;
            this.container.DragStarted -= this.Container_DragStarted;
            this.container.DragCompleted -= this.m_Container_DragCompleted;
            this.container.DragDelta += this.Container_DragDelta;
            this.container.DragStarted += this.Container_DragStarted;
            this.container.DragCompleted += this.m_Container_DragCompleted;

            // The thumb must already sit in a Canvas when the control loads. The bounds checks
            // read parentCanvas, and they run on every drag and resize.
            if (this.container.Parent != null) {
                this.parentCanvas = (Canvas)this.container.Parent;
            }

            this.AddControlParts(this.grid);
        }

        /// <summary>
        /// Handles the Unloaded event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e) {
            this.Dispose();
        }

        /// <summary>
        /// Called when [double clicked].
        /// </summary>
        /// <param name="FrameworkElement">The framework element.</param>
        private void OnDoubleClicked(FrameworkElement FrameworkElement) {
            if (this.DblClicked != null) {
                this.DblClicked(this);
            }
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the LayoutRoot control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void m_LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (this.MouseLeftButtonDown != null) {
                this.MouseLeftButtonDown(this);
            }
        }

        /// <summary>
        /// Handles the DragStarted event of the container control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragStartedEventArgs"/> instance containing the event data.</param>
        private void Container_DragStarted(object sender, DragStartedEventArgs e) {
            if (!this.Locked) {
                // The handles are shown when a move starts and are never hidden by this class.
                // Other code clears them through ShowControlParts.
                this.ChangeControlPartsVisibility(Visibility.Visible);

                //bring the container we are moving to the top of the z-order
                ++AnnotationContainer.ZOrderIndex;
                Canvas.SetZIndex(this.container, AnnotationContainer.ZOrderIndex);

                if (this.DragDeltaMoveChanged != null) {
                    // Listeners get the size and position without the zoom, at the start of a drag
                    // as well as on every change.
                    this.DragDeltaMoveChanged(this, this.ViewableSize, this.Position);
                }
            }
        }

        /// <summary>
        /// Handles the DragDelta event of the container control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void Container_DragDelta(object sender, DragDeltaEventArgs e) {
            // The resize handles sit inside the moving thumb. This flag stops the move logic from
            // acting while a handle is being dragged.
            if (!this.m_Resizing && !this.Locked) {
                // Each quarter turn maps screen movement onto the stored position differently, so
                // each has its own handler.
                switch (this.annotationrotation) {
                    case AnnotationRotation.No:
                        this.DragNoRotation(sender, e);
                        break;

                    case AnnotationRotation.Right:
                        this.DragRightRotation(sender, e);
                        break;

                    case AnnotationRotation.Left:
                        this.DragLeftRotation(sender, e);
                        break;

                    case AnnotationRotation.Flipped:
                        this.DragFlippedRotation(sender, e);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the DragCompleted event of the m_Container control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragCompletedEventArgs"/> instance containing the event data.</param>
        private void m_Container_DragCompleted(object sender, DragCompletedEventArgs e) {
            // This is raised at the end of a move even when Locked stopped all movement.
            if (this.DragCompleted != null) {
                this.DragCompleted(this);
            }
        }

        /// <summary>
        /// Drags the no rotation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void DragNoRotation(object sender, DragDeltaEventArgs e) {
            bool bolNewRect = false;

            // Each axis is checked and applied on its own. A drag that runs into one edge still
            // slides along the other.
            if (this.checkMaxCanvasRight(Canvas.GetLeft(this.container) + e.HorizontalChange, this.container.ActualWidth)) {
                bolNewRect = true;
                this.position.X = Canvas.GetLeft(this.container) + e.HorizontalChange;
                // The canvas offset and the stored position are kept equal here. In this rotation
                // offset is zero.
                Canvas.SetLeft(this.container, this.position.X); //force it to the correct location
            }

            if (this.checkMaxCanvasBottom(Canvas.GetTop(this.container) + e.VerticalChange, this.container.ActualHeight)) {
                bolNewRect = true;
                this.position.Y = Canvas.GetTop(this.container) + e.VerticalChange;
                Canvas.SetTop(this.container, this.position.Y); //force it to the correct location
            }

            if (bolNewRect && this.DragDeltaMoveChanged != null) {
                this.DragDeltaMoveChanged(this, this.ViewableSize, this.Position);
            }
        }

        /// <summary>
        /// Drags the right rotation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void DragRightRotation(object sender, DragDeltaEventArgs e) {
            bool bolNewRect = false;

            // After a quarter turn the element's height covers the horizontal extent on screen, so
            // ActualHeight is checked against the canvas width.
            if (this.checkMaxCanvasRight(Canvas.GetLeft(this.container) + e.HorizontalChange, this.container.ActualHeight)) {
                //there is new position data
                bolNewRect = true;
                this.position.X = Canvas.GetLeft(this.container) + e.HorizontalChange;
                Canvas.SetLeft(this.container, this.position.X); //force it to the correct location
            }

            // With a right turn, the element pivots about its bottom-left corner. So position.Y is
            // the canvas top plus the unrotated height, matching offset.Y = -height from
            // ApplyRotation. With top 50 and height 30, position.Y is 80.
            if (this.checkMaxCanvasBottom(Canvas.GetTop(this.container) + this.container.ActualHeight + e.VerticalChange, this.container.ActualWidth)) {
                //there is new position data
                bolNewRect = true;
                this.position.Y = Canvas.GetTop(this.container) + this.container.ActualHeight + e.VerticalChange;
                // Subtracting the height turns the stored position back into the canvas top.
                Canvas.SetTop(this.container, this.position.Y - this.container.ActualHeight); //force it to the correct location
            }

            if (bolNewRect && this.DragDeltaMoveChanged != null) {
                this.DragDeltaMoveChanged(this, this.ViewableSize, this.Position);
            }
        }

        /// <summary>
        /// Drags the left rotation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void DragLeftRotation(object sender, DragDeltaEventArgs e) {
            bool bolNewRect = false;

            if (this.checkMaxCanvasRight(Canvas.GetLeft(this.container) + e.HorizontalChange, this.container.ActualHeight)) {
                //there is new position data
                bolNewRect = true;
                this.position.X = Canvas.GetLeft(this.container) + e.HorizontalChange;
                Canvas.SetLeft(this.container, this.position.X); //force it to the correct location
            }

            // With a left turn, the stored Y is the canvas top minus the unrotated width, matching
            // offset.Y = width from ApplyRotation. With top 120 and width 40, position.Y is 80.
            if (this.checkMaxCanvasBottom(Canvas.GetTop(this.container) - this.container.ActualWidth + e.VerticalChange, this.container.ActualWidth)) {
                //there is new position data
                bolNewRect = true;
                this.position.Y = Canvas.GetTop(this.container) - this.container.ActualWidth + e.VerticalChange;
                // Adding the width back gives the canvas top.
                Canvas.SetTop(this.container, this.position.Y + this.container.ActualWidth); //force it to the correct location
            }

            if (bolNewRect && this.DragDeltaMoveChanged != null) {
                this.DragDeltaMoveChanged(this, this.ViewableSize, this.Position);
            }
        }

        /// <summary>
        /// Drags the flipped rotation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void DragFlippedRotation(object sender, DragDeltaEventArgs e) {
            bool bolNewRect = false;

            // A half turn keeps the width and height on their own axes, so the checks match the
            // unrotated case.
            if (this.checkMaxCanvasRight(Canvas.GetLeft(this.container) + e.HorizontalChange, this.container.ActualWidth)) {
                //there is new position data
                bolNewRect = true;
                this.position.X = Canvas.GetLeft(this.container) + e.HorizontalChange;
                Canvas.SetLeft(this.container, this.position.X); //force it to the correct location
            }

            if (this.checkMaxCanvasBottom(Canvas.GetTop(this.container) + e.VerticalChange, this.container.ActualHeight)) {
                //there is new position data
                bolNewRect = true;
                this.position.Y = Canvas.GetTop(this.container) + e.VerticalChange;
                Canvas.SetTop(this.container, this.position.Y); //force it to the correct location
            }

            if (bolNewRect && this.DragDeltaMoveChanged != null) {
                this.DragDeltaMoveChanged(this, this.ViewableSize, this.Position);
            }
        }

        /// <summary>
        /// Handles the DragStarted event of the ResizeThumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragStartedEventArgs"/> instance containing the event data.</param>
        private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e) {
            this.m_Resizing = true;
        }

        /// <summary>
        /// Handles the DragDelta event of the ResizeThumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e) {
            // When the container is not resizable, the handles still show and start a resize, but
            // their deltas are ignored.
            if (!this.Resizable) {
                return;
            }

            switch (this.annotationrotation) {
                case AnnotationRotation.No:
                    this.ResizeNoRotation(sender, e);
                    break;

                case AnnotationRotation.Right:
                    this.ResizeRightRotation(sender, e);
                    break;

                case AnnotationRotation.Left:
                    this.ResizeLeftRotation(sender, e);
                    break;

                case AnnotationRotation.Flipped:
                    this.ResizeFlipped(sender, e);
                    break;
                default:
                    break;
            } //switch
        }

        /// <summary>
        /// Handles the DragCompleted event of the ResizeThumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragCompletedEventArgs"/> instance containing the event data.</param>
        private void ResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e) {
            // The flag is cleared before listeners run, so a handler may start a move right away.
            this.m_Resizing = false;

            if (this.DragCompleted != null) {
                this.DragCompleted(this);
            }
        }

        /// <summary>
        /// Resizes the no rotation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void ResizeNoRotation(object sender, DragDeltaEventArgs e) {
            Thumb resizeThumb = sender as Thumb;

            double dblNewHeight = 0;
            double dblNewWidth = 0;
            bool bolNewRect = false;

            switch (resizeThumb.VerticalAlignment) {
                case VerticalAlignment.Bottom:
                    // The value is the amount to shrink, and a negative value grows. With height
                    // 50, MinHeight 10 and a drag down of 5, it is -5 and the height becomes 55.
                    // With a drag up of 60, it is capped at 40 and the height becomes 10.
                    dblNewHeight = Math.Min((e.VerticalChange * -1), this.container.ActualHeight - this.container.MinHeight);
                    if (dblNewHeight < this.container.Height) {
                        // The top stays in place, so only the new height is checked against the
                        // bottom of the canvas.
                        if (this.checkMaxCanvasBottom(this.position.Y, this.container.Height - dblNewHeight)) {
                            bolNewRect = true;
                            this.container.Height = this.container.Height - dblNewHeight; //set the actual size
                            // The layout height is written straight into the zoomed field. It
                            // bypasses the ViewableSize setter so the zoom is not applied twice.
                            this.viewableSize.Height = this.container.Height;
                        }
                    }

                    break;

                case VerticalAlignment.Top:
                    // A positive change moves the top edge down and shrinks the element by the
                    // same amount, capped so MinHeight remains.
                    dblNewHeight = Math.Min(e.VerticalChange, this.container.ActualHeight - this.container.MinHeight);
                    if (dblNewHeight < this.container.Height) {
                        if (this.checkMaxCanvasBottom(this.position.Y + dblNewHeight, this.container.Height)) {
                            bolNewRect = true;
                            // The canvas top and the stored Y move together, so the bottom edge
                            // stays where it was.
                            Canvas.SetTop(this.container, Canvas.GetTop(this.container) + dblNewHeight);
                            this.container.Height = this.container.Height - dblNewHeight; //set the actual size
                            this.position.Y = this.position.Y + dblNewHeight; //force it to the correct location
                            this.viewableSize.Height = this.container.Height;
                        }
                    }

                    break;
            }

            switch (resizeThumb.HorizontalAlignment) {
                case HorizontalAlignment.Left:
                    // The left edge follows the same rule as the top edge: move it right by the
                    // amount, and narrow by the amount.
                    dblNewWidth = Math.Min(e.HorizontalChange, this.container.ActualWidth - this.container.MinWidth);

                    if (dblNewWidth < this.container.Width) {
                        if (this.checkMaxCanvasRight(this.position.X + dblNewWidth, this.container.Width)) {
                            bolNewRect = true;
                            Canvas.SetLeft(this.container, Canvas.GetLeft(this.container) + dblNewWidth);
                            this.container.Width = this.container.Width - dblNewWidth; //set the actual size
                            this.position.X = this.position.X + dblNewWidth; //force it to the correct location
                            this.viewableSize.Width = this.container.Width;
                        }
                    }

                    break;

                case HorizontalAlignment.Right:
                    // The right edge follows the same rule as the bottom edge. Dragging left
                    // shrinks, and dragging right grows.
                    dblNewWidth = Math.Min((e.HorizontalChange * -1), this.container.ActualWidth - this.container.MinWidth);
                    if (dblNewWidth < this.container.Width) {
                        if (this.checkMaxCanvasRight(this.position.X, this.container.Width - dblNewWidth)) {
                            bolNewRect = true;
                            this.container.Width = this.container.Width - dblNewWidth; //set the actual size
                            this.viewableSize.Width = this.container.Width;
                        }
                    }

                    break;
            }

            if (bolNewRect && this.DragDeltaMoveChanged != null) {
                this.DragDeltaMoveChanged(this, this.ViewableSize, this.Position);
            }
        }

        /// <summary>
        /// Resizes the right rotation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void ResizeRightRotation(object sender, DragDeltaEventArgs e) {
            Thumb resizeThumb = sender as Thumb;

            double dblNewHeight = 0;
            double dblNewWidth = 0;
            bool bolNewRect = false;

            // After a right turn, the handle alignments refer to the unrotated element, so the
            // vertical handles change the on-screen width. That is why the height is written to
            // viewableSize.Width.
            switch (resizeThumb.VerticalAlignment) {
                case VerticalAlignment.Bottom:
                    dblNewHeight = Math.Min((e.VerticalChange * -1), this.container.ActualHeight - this.container.MinHeight);
                    if (dblNewHeight < this.container.Height) {
                        if (this.checkMaxCanvasRight(Canvas.GetLeft(this.container) + dblNewHeight, this.container.ActualHeight)) {
                            bolNewRect = true;
                            // The canvas top and left shift together. This keeps the on-screen
                            // corner opposite the handle in place around the bottom-left pivot.
                            Canvas.SetTop(this.container, Canvas.GetTop(this.container) + dblNewHeight);
                            Canvas.SetLeft(this.container, Canvas.GetLeft(this.container) + dblNewHeight);
                            this.container.Height = this.container.Height - dblNewHeight; //set the actual size
                            this.position.X = this.position.X + dblNewHeight; //force it to the correct location
                            this.viewableSize.Width = this.container.Height;
                        }
                    }

                    break;

                case VerticalAlignment.Top:
                    dblNewHeight = Math.Min(e.VerticalChange, this.container.ActualHeight - this.container.MinHeight);
                    if (dblNewHeight < this.container.Height) {
                        if (this.checkMaxCanvasRight(Canvas.GetLeft(this.container), this.container.ActualHeight - dblNewHeight)) {
                            bolNewRect = true;
                            Canvas.SetTop(this.container, Canvas.GetTop(this.container) + dblNewHeight);
                            this.container.Height = this.container.Height - dblNewHeight; //set the actual size
                            this.viewableSize.Width = this.container.Height;
                        }
                    }

                    break;
            }

            // The horizontal handles change the on-screen height here, so the width is written to
            // viewableSize.Height.
            switch (resizeThumb.HorizontalAlignment) {
                case HorizontalAlignment.Left:
                    dblNewWidth = Math.Min(e.HorizontalChange, this.container.ActualWidth - this.container.MinWidth);
                    if (dblNewWidth < this.container.Height) {
                        if (this.checkMaxCanvasBottom(this.position.Y + dblNewWidth, this.container.Height)) {
                            bolNewRect = true;
                            Canvas.SetTop(this.container, Canvas.GetTop(this.container) + dblNewWidth);
                            this.container.Width = this.container.Width - dblNewWidth; //set the actual size
                            this.position.Y = this.position.Y + dblNewWidth; //force it to the correct location
                            this.viewableSize.Height = this.container.Width;
                        }
                    }

                    break;

                case HorizontalAlignment.Right:
                    dblNewWidth = Math.Min(e.HorizontalChange, this.container.ActualWidth - this.container.MinWidth);

                    // Growing is allowed as long as the result stays above MinWidth. The bottom of
                    // the canvas limits how far it can grow.
                    if (this.container.Width + dblNewWidth > this.container.MinWidth) {
                        if (this.checkMaxCanvasBottom(this.position.Y, this.container.Width + dblNewWidth)) {
                            bolNewRect = true;
                            this.container.Width = this.container.Width + dblNewWidth; //set the actual size
                            this.viewableSize.Height = this.container.Width;
                        }
                    }

                    break;
            }

            if (bolNewRect && this.DragDeltaMoveChanged != null) {
                this.DragDeltaMoveChanged(this, this.ViewableSize, this.Position);
            }
        }

        /// <summary>
        /// Resizes the left rotation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void ResizeLeftRotation(object sender, DragDeltaEventArgs e) {
            Thumb resizeThumb = sender as Thumb;

            double dblNewHeight = 0;
            double dblNewWidth = 0;
            bool bolNewRect = false;

            // After a left turn the pivot is the top-left corner. So which edge stays put differs
            // from the right turn, and the signs are not mirrors of it.
            switch (resizeThumb.VerticalAlignment) {
                case VerticalAlignment.Bottom:
                    dblNewHeight = Math.Min(e.VerticalChange, this.container.ActualHeight - this.container.MinHeight);

                    if (dblNewHeight < this.container.Height) {
                        if (this.checkMaxCanvasRight(Canvas.GetLeft(this.container), this.container.ActualHeight + dblNewHeight)) {
                            bolNewRect = true;
                            this.container.Height = this.container.Height + dblNewHeight; //set the actual size
                            this.viewableSize.Width = this.container.Height;
                        }
                    }

                    break;

                case VerticalAlignment.Top:
                    dblNewHeight = Math.Min(e.VerticalChange, this.container.ActualHeight - this.container.MinHeight);
                    if (dblNewHeight < this.container.Height) {
                        if (this.checkMaxCanvasRight(Canvas.GetLeft(this.container) + dblNewHeight, this.container.ActualHeight)) {
                            bolNewRect = true;
                            Canvas.SetLeft(this.container, Canvas.GetLeft(this.container) + dblNewHeight);
                            this.container.Height = this.container.Height - dblNewHeight; //set the actual size
                            this.position.X = this.position.X + dblNewHeight; //force it to the correct location
                            this.viewableSize.Width = this.container.Height;
                        }
                    }

                    break;
            }

            // The horizontal handles change the on-screen height. The canvas top moves opposite to
            // the change so the fixed edge stays put.
            switch (resizeThumb.HorizontalAlignment) {
                case HorizontalAlignment.Left:
                    dblNewWidth = Math.Min(e.HorizontalChange, this.container.ActualWidth - this.container.MinWidth);

                    if (this.container.Width - dblNewWidth >= this.container.MinWidth) {
                        if (this.checkMaxCanvasBottom(this.position.Y, this.container.Width - dblNewWidth)) {
                            bolNewRect = true;
                            Canvas.SetTop(this.container, Canvas.GetTop(this.container) - dblNewWidth);
                            this.container.Width = this.container.Width - dblNewWidth; //set the actual size
                            this.viewableSize.Height = this.container.Width;
                        }
                    }

                    break;

                case HorizontalAlignment.Right:
                    dblNewWidth = Math.Min(e.HorizontalChange, this.container.ActualWidth - this.container.MinWidth);

                    if (dblNewWidth < this.container.Height) {
                        if (this.checkMaxCanvasBottom(this.position.Y - dblNewWidth, this.container.Height)) {
                            bolNewRect = true;
                            this.container.Width = this.container.Width + dblNewWidth; //set the actual size
                            this.position.Y = this.position.Y - dblNewWidth; //force it to the correct location
                            this.viewableSize.Height = this.container.Width;
                        }
                    }

                    break;
            }

            if (bolNewRect && this.DragDeltaMoveChanged != null) {
                this.DragDeltaMoveChanged(this, this.ViewableSize, this.Position);
            }
        }

        /// <summary>
        /// Resizes the flipped.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void ResizeFlipped(object sender, DragDeltaEventArgs e) {
            Thumb resizeThumb = sender as Thumb;

            double dblNewHeight = 0;
            double dblNewWidth = 0;
            bool bolNewRect = false;

            // After a half turn, the bottom handle is the on-screen top. So it moves the stored Y
            // and the canvas top, the way the top handle does without rotation.
            switch (resizeThumb.VerticalAlignment) {
                case VerticalAlignment.Bottom:
                    dblNewHeight = Math.Min((e.VerticalChange * -1), this.container.ActualHeight - this.container.MinHeight);

                    if (dblNewHeight < this.container.Height) {
                        if (this.checkMaxCanvasBottom(this.position.Y + dblNewHeight, this.container.Height)) {
                            bolNewRect = true;
                            Canvas.SetTop(this.container, Canvas.GetTop(this.container) + dblNewHeight);
                            this.container.Height = this.container.Height - dblNewHeight; //set the actual size
                            this.position.Y = this.position.Y + dblNewHeight; //force it to the correct location
                            this.viewableSize.Height = this.container.Height;
                        }
                    }

                    break;

                case VerticalAlignment.Top:
                    dblNewHeight = Math.Min(e.VerticalChange, this.container.ActualHeight - this.container.MinHeight);
                    if (dblNewHeight < this.container.Height) {
                        if (this.checkMaxCanvasBottom(this.position.Y, this.container.Height - dblNewHeight)) {
                            bolNewRect = true;
                            this.container.Height = this.container.Height - dblNewHeight; //set the actual size
                            this.viewableSize.Height = this.container.Height;
                        }
                    }

                    break;
            }

            // After a half turn, the left handle is the on-screen right edge, so only the width
            // changes.
            switch (resizeThumb.HorizontalAlignment) {
                case HorizontalAlignment.Left:
                    dblNewWidth = Math.Min(e.HorizontalChange, this.container.ActualWidth - this.container.MinWidth);

                    if (dblNewWidth < this.container.Width) {
                        if (this.checkMaxCanvasRight(this.position.X, this.container.Width - dblNewWidth)) {
                            bolNewRect = true;
                            this.container.Width = this.container.Width - dblNewWidth; //set the actual size
                            this.viewableSize.Width = this.container.Width;
                        }
                    }

                    break;

                case HorizontalAlignment.Right:
                    dblNewWidth = Math.Min((e.HorizontalChange * -1), this.container.ActualWidth - this.container.MinWidth);

                    if (dblNewWidth < this.container.Width) {
                        if (this.checkMaxCanvasRight(this.position.X + dblNewWidth, this.container.Width)) {
                            bolNewRect = true;
                            Canvas.SetLeft(this.container, Canvas.GetLeft(this.container) + dblNewWidth);
                            this.container.Width = this.container.Width - dblNewWidth; //set the actual size
                            this.position.X = this.position.X + dblNewWidth; //force it to the correct location
                            this.viewableSize.Width = this.container.Width;
                        }
                    }

                    break;
            }

            if (bolNewRect && this.DragDeltaMoveChanged != null) {
                this.DragDeltaMoveChanged(this, this.ViewableSize, this.Position);
            }
        }

        /// <summary>
        /// Adds the border, the content and the resize handles to the given grid.
        /// </summary>
        /// <param name="target">The grid that receives the parts.</param>
        private void AddControlParts(Grid target) {
            this.border = new Border();
            this.border.Background = this.fillBrush;
            this.border.BorderBrush = this.outlineBrush;
            // The border and the content margin are scaled with the zoom, so they keep their look
            // relative to the page. With border width 1 and zoom 2, the thickness is 2.
            this.border.BorderThickness = new Thickness(this.borderWidth * this.zoomFactor);

            this.contentGrid.Margin = new Thickness(1 * this.zoomFactor);

            //detach the content from a previous border
            if (this.contentGrid.Parent != null) {
                (this.contentGrid.Parent as Border).Child = null;
            }

            this.border.Child = this.contentGrid;
            target.Children.Add(this.border);

            // This works out containerSize and offset, which are used below to place and size the
            // thumb, so it has to run first.
            this.ApplyRotation(this.container);

            Cursor edgeCursor;

            // After a quarter turn, the top and bottom edges lie left and right on screen, so the
            // cursor arrows are swapped.
            if (this.annotationrotation == AnnotationRotation.No || this.annotationrotation == AnnotationRotation.Flipped) {
                edgeCursor = Cursors.SizeNS;
            }
            else if (this.annotationrotation == AnnotationRotation.Left || this.annotationrotation == AnnotationRotation.Right) {
                edgeCursor = Cursors.SizeWE;
            }
            else {
                edgeCursor = Cursors.Arrow;
            }

            //top and bottom edges
            this.resizeThumbs.Add(this.CreateResizeThumb(3, null, edgeCursor, new Thickness(0, -4, 0, 0), VerticalAlignment.Top, HorizontalAlignment.Stretch));
            target.Children.Add(this.resizeThumbs[0]);
            this.resizeThumbs.Add(this.CreateResizeThumb(3, null, edgeCursor, new Thickness(0, 0, 0, -4), VerticalAlignment.Bottom, HorizontalAlignment.Stretch));
            target.Children.Add(this.resizeThumbs[1]);

            if (this.annotationrotation == AnnotationRotation.No || this.annotationrotation == AnnotationRotation.Flipped) {
                edgeCursor = Cursors.SizeWE;
            }
            else if (this.annotationrotation == AnnotationRotation.Left || this.annotationrotation == AnnotationRotation.Right) {
                edgeCursor = Cursors.SizeNS;
            }
            else {
                edgeCursor = Cursors.Arrow;
            }

            //left and right edges
            this.resizeThumbs.Add(this.CreateResizeThumb(null, 3, edgeCursor, new Thickness(-4, 0, 0, 0), VerticalAlignment.Stretch, HorizontalAlignment.Left));
            target.Children.Add(this.resizeThumbs[2]);
            this.resizeThumbs.Add(this.CreateResizeThumb(null, 3, edgeCursor, new Thickness(0, 0, -4, 0), VerticalAlignment.Stretch, HorizontalAlignment.Right));
            target.Children.Add(this.resizeThumbs[3]);

            //corners
            this.resizeThumbs.Add(this.CreateResizeThumb(12, 12, Cursors.Arrow, new Thickness(-7, -7, 0, 0), VerticalAlignment.Top, HorizontalAlignment.Left));
            target.Children.Add(this.resizeThumbs[4]);
            this.resizeThumbs.Add(this.CreateResizeThumb(12, 12, Cursors.Arrow, new Thickness(0, -7, -7, 0), VerticalAlignment.Top, HorizontalAlignment.Right));
            target.Children.Add(this.resizeThumbs[5]);
            this.resizeThumbs.Add(this.CreateResizeThumb(12, 12, Cursors.Arrow, new Thickness(-7, 0, 0, -7), VerticalAlignment.Bottom, HorizontalAlignment.Left));
            target.Children.Add(this.resizeThumbs[6]);
            this.resizeThumbs.Add(this.CreateResizeThumb(12, 12, Cursors.Arrow, new Thickness(0, 0, -7, -7), VerticalAlignment.Bottom, HorizontalAlignment.Right));
            target.Children.Add(this.resizeThumbs[7]);

            // The offset turns the stored position into the canvas top-left after rotation. It is
            // zero with no turn, minus the height with a right turn, and plus the width with a
            // left turn.
            Canvas.SetLeft(this.container, this.position.X + this.offset.X);
            Canvas.SetTop(this.container, this.position.Y + this.offset.Y);
            this.container.Width = this.containerSize.Width;
            this.container.Height = this.containerSize.Height;
        }

        /// <summary>
        /// Creates a stand-alone grid showing the annotation without resize handles.
        /// </summary>
        /// <returns>The positioned and rotated grid.</returns>
        internal Grid CreateRenderGrid() {
            Grid renderGrid = new Grid();

            this.border = new Border();
            this.border.Background = this.fillBrush;
            this.border.BorderBrush = this.outlineBrush;
            this.border.BorderThickness = new Thickness(this.borderWidth * this.zoomFactor);

            this.contentGrid.Margin = new Thickness(1 * this.zoomFactor);

            //detach the content from a previous border
            if (this.contentGrid.Parent != null) {
                (this.contentGrid.Parent as Border).Child = null;
            }

            this.border.Child = this.contentGrid;
            renderGrid.Children.Add(this.border);

            // The transform and the pivot both go on the new grid.
            this.ApplyRotation(renderGrid);

            Canvas.SetLeft(renderGrid, this.position.X + this.offset.X);
            Canvas.SetTop(renderGrid, this.position.Y + this.offset.Y);
            renderGrid.Width = this.containerSize.Width;
            renderGrid.Height = this.containerSize.Height;

            return renderGrid;
        }

        /// <summary>
        /// Creates a resize handle.
        /// </summary>
        /// <param name="height">The height, if any.</param>
        /// <param name="width">The width, if any.</param>
        /// <param name="cursor">The cursor.</param>
        /// <param name="margin">The margin.</param>
        /// <param name="verticalAlignment">The vertical alignment.</param>
        /// <param name="horizontalAlignment">The horizontal alignment.</param>
        /// <returns>The resize handle.</returns>
        private Thumb CreateResizeThumb(double? height, double? width, Cursor cursor, Thickness margin, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment) {
            Thumb resizeThumb = new Thumb();

            if (height.HasValue) {
                resizeThumb.Height = height.Value;
            }

            if (width.HasValue) {
                resizeThumb.Width = width.Value;
            }

            resizeThumb.Margin = margin;
            resizeThumb.VerticalAlignment = verticalAlignment;
            resizeThumb.HorizontalAlignment = horizontalAlignment;
            resizeThumb.Cursor = cursor;

            resizeThumb.DragStarted += this.ResizeThumb_DragStarted;
            resizeThumb.DragDelta += this.ResizeThumb_DragDelta;
            resizeThumb.DragCompleted += this.ResizeThumb_DragCompleted;

            // Handles made while the parts are hidden start collapsed, to match the flag.
            if (this.controlPartsVisible) {
                resizeThumb.Visibility = Visibility.Visible;
            }
            else {
                resizeThumb.Visibility = Visibility.Collapsed;
            }

            return resizeThumb;
        }

        /// <summary>
        /// Works out the rotated size and offset and rotates the given element.
        /// </summary>
        /// <param name="target">The element that receives the rotation.</param>
        private void ApplyRotation(UIElement target) {
            switch (this.Rotation) {
                case AnnotationRotation.No:
                    this.containerSize.Width = this.viewableSize.Width;
                    this.containerSize.Height = this.viewableSize.Height;
                    this.offset.Y = 0;
                    break;

                case AnnotationRotation.Right:
                    // The pivot is the bottom-left corner. After a 90 degree turn the element
                    // rises above that point, so the offset pulls it up by its height.
                    target.RenderTransformOrigin = new Point(0, 1);
                    // A quarter turn swaps the axes. The element is laid out with width and height
                    // swapped, so it covers the viewable size on screen.
                    this.containerSize.Width = this.viewableSize.Height;
                    this.containerSize.Height = this.viewableSize.Width;
                    this.offset.Y = -this.containerSize.Height;
                    break;

                case AnnotationRotation.Flipped:
                    target.RenderTransformOrigin = new Point(0.5, 0.5);
                    this.containerSize.Width = this.viewableSize.Width;
                    this.containerSize.Height = this.viewableSize.Height;
                    this.offset.Y = 0;
                    break;

                case AnnotationRotation.Left:
                    // The pivot is the top-left corner. The offset moves it down by its laid-out
                    // width, which is its on-screen height.
                    target.RenderTransformOrigin = new Point(0, 0);
                    this.containerSize.Width = this.viewableSize.Height;
                    this.containerSize.Height = this.viewableSize.Width;
                    this.offset.Y = this.containerSize.Width;
                    break;
                default:
                    break;
            }

            RotateTransform rotate = new RotateTransform();
            // The angle in degrees is the numeric value of the rotation.
            rotate.Angle = (int)this.Rotation;
            target.RenderTransform = rotate;
        }

        /// <summary>
        /// Shows or hides the resize handles.
        /// </summary>
        /// <param name="visibility">The visibility.</param>
        private void ChangeControlPartsVisibility(Visibility visibility) {
            foreach (Thumb resizeThumb in this.resizeThumbs) {
                resizeThumb.Visibility = visibility;
            }

            // Any value other than Collapsed counts as visible.
            this.controlPartsVisible = visibility != Visibility.Collapsed;
        }

        /// <summary>
        /// Checks that a horizontal extent lies within the canvas.
        /// </summary>
        /// <param name="position">The left position.</param>
        /// <param name="size">The width.</param>
        /// <returns><c>true</c> if the extent fits; otherwise <c>false</c>.</returns>
        private bool checkMaxCanvasRight(double position, double size) {
            // Zero counts as out of bounds, so the element can never touch the left or top edge of
            // the canvas.
            if (position <= 0) {
                return false;
            }

            // Touching the far edge is also rejected. With a canvas of width 500, position 400 and
            // size 100, the extent does not fit.
            if (size + position >= this.parentCanvas.ActualWidth) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks that a vertical extent lies within the canvas.
        /// </summary>
        /// <param name="position">The top position.</param>
        /// <param name="size">The height.</param>
        /// <returns><c>true</c> if the extent fits; otherwise <c>false</c>.</returns>
        private bool checkMaxCanvasBottom(double position, double size) {
            if (position <= 0) {
                return false;
            }

            if (size + position >= this.parentCanvas.ActualHeight) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the rotation and moves and sizes the container to the current position and size.
        /// </summary>
        internal void UpdatePosition() {
            // Call this after changing the zoom, rotation, size or position. It recomputes the
            // offset and rotated size, then places the thumb.
            this.ApplyRotation(this.container);

            Canvas.SetLeft(this.container, this.position.X + this.offset.X);
            Canvas.SetTop(this.container, this.position.Y + this.offset.Y);
            this.container.Width = this.containerSize.Width;
            this.container.Height = this.containerSize.Height;
        }

        /// <summary>
        /// Shows the resize handles of a selected annotation and hides them otherwise.
        /// </summary>
        internal void SetSelected(bool selected) {
            this.ShowControlParts = selected;
        }

        internal void SetAnnotationSelection(bool selected) {
            this.SetSelected(selected);
        }

        /// <summary>
        /// Releases the event handlers.
        /// </summary>
        public void Dispose() {
            // Dispose runs on Unloaded. The helper is made again on the next Loaded.
            if (this.dblTapHelper != null) {
                this.dblTapHelper.DoubleClicked -= this.OnDoubleClicked;
                this.dblTapHelper.Dispose();
                this.dblTapHelper = null;
            }

            if (this.grid != null) {
                this.grid.MouseLeftButtonDown -= this.m_LayoutRoot_MouseLeftButtonDown;
            }

            if (this.container != null) {
                // The handlers are removed from the thumb here, and the next Loaded adds them
                // again.
                this.container.DragDelta -= this.Container_DragDelta;
                this.container.DragStarted -= this.Container_DragStarted;
                this.container.DragCompleted -= this.m_Container_DragCompleted;
            }
        }

        /// <summary>
        /// Occurs when [drag delta move changed].
        /// </summary>
        internal event AnnotationMoveHandler DragDeltaMoveChanged;

        /// <summary>
        /// Occurs when [mouse left button down].
        /// </summary>
        internal event AnnotationDelegate MouseLeftButtonDown;

        /// <summary>
        /// Occurs when [drag completed].
        /// </summary>
        internal event AnnotationDragCompletedHandler DragCompleted;

        /// <summary>
        /// Occurs when [dbl clicked].
        /// </summary>
        internal event AnnotationDoubleClickHandler DblClicked;

        /// <summary>
        /// Delegate AnnotationMoveHandler
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="ViewableSize">Size of the viewable.</param>
        /// <param name="Position">The position.</param>
        internal delegate void AnnotationMoveHandler(AnnotationContainer container, ICSize ViewableSize, Point Position);

        /// <summary>
        /// Delegate AnnotationDoubleClickHandler
        /// </summary>
        /// <param name="container">The container.</param>
        internal delegate void AnnotationDoubleClickHandler(AnnotationContainer container);

        /// <summary>
        /// Delegate AnnotationDragCompletedHandler
        /// </summary>
        /// <param name="container">The container.</param>
        internal delegate void AnnotationDragCompletedHandler(AnnotationContainer container);

        /// <summary>
        /// Delegate AnnotationDelegate
        /// </summary>
        /// <param name="container">The container.</param>
        internal delegate void AnnotationDelegate(AnnotationContainer container);
    }
}
