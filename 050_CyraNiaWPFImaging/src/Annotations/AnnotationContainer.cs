using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// The movable, resizable box most annotations draw in (missing from the first commit, written
    /// from its callers after 035's Silverlight AnnotationContainer): a Thumb on the page canvas,
    /// placed at the annotation's position and size times the zoom, with an outline and fill, a
    /// content grid the annotation draws into and a resize handle shown while it is selected.
    /// A press selects it, a drag moves it, the handle resizes it, a double click and the end of a
    /// move or resize are reported. Each annotation build names the box's members its own way; they
    /// are the aliases at the end of the class.
    /// </summary>
    internal sealed class AnnotationContainer : IAnnotationVisual
    {
        private const int SelectedSlot = 0;
        private const int LayoutSlot = 1;
        private const int DoubleClickSlot = 2;
        private const int CompletedSlot = 3;

        private readonly Thumb root = new Thumb();
        private readonly Border border = new Border();
        private readonly Grid content = new Grid();
        private readonly Thumb resizeHandle = new Thumb();
        private readonly List<Delegate>[] handlers = { new List<Delegate>(), new List<Delegate>(), new List<Delegate>(), new List<Delegate>() };
        private double zoom = 1.0;
        private ICSize size = new ICSize(0, 0);
        private Point position = new Point(0, 0);
        private double lineWidth = 1.0;
        private bool isProtected;
        private bool isResizable = true;
        private bool isMovable = true;
        private bool isEnabled;
        private bool changed;
        private int rotation;

        internal AnnotationContainer()
        {
            ControlTemplate template = new ControlTemplate(typeof(Thumb));
            template.VisualTree = new FrameworkElementFactory(typeof(Grid), "PART_Grid");
            root.Template = template;
            root.ApplyTemplate();
            Grid grid = (Grid)template.FindName("PART_Grid", root);
            border.Child = content;
            grid.Children.Add(border);
            resizeHandle.Width = 8;
            resizeHandle.Height = 8;
            resizeHandle.HorizontalAlignment = HorizontalAlignment.Right;
            resizeHandle.VerticalAlignment = VerticalAlignment.Bottom;
            resizeHandle.Cursor = Cursors.SizeNWSE;
            resizeHandle.Background = Brushes.Black;
            grid.Children.Add(resizeHandle);
            border.BorderBrush = Brushes.Black;
            border.Background = Brushes.Transparent;
            root.Cursor = Cursors.SizeAll;
            root.DragStarted += OnDragStarted;
            root.DragDelta += OnDragDelta;
            root.DragCompleted += OnDragCompleted;
            root.MouseDoubleClick += OnMouseDoubleClick;
            resizeHandle.DragDelta += OnResizeDelta;
            resizeHandle.DragCompleted += OnDragCompleted;
            UpdateHandle();
        }

        #region The box

        UIElement IAnnotationVisual.Root { get { return root; } }

        internal Thumb Root { get { return root; } }

        /// <summary>The grid the annotation draws its content into.</summary>
        internal Grid ContentGrid { get { return content; } }

        /// <summary>While set (the annotation is selected) the resize handle shows.</summary>
        public bool IsContainerEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                UpdateHandle();
            }
        }

        internal double Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value > 0 ? value : 1.0;
                Layout();
            }
        }

        /// <summary>The size in image pixels.</summary>
        internal ICSize Size
        {
            get { return new ICSize(size.Width, size.Height); }
            set
            {
                size = new ICSize(value.Width, value.Height);
                Layout();
            }
        }

        /// <summary>The top-left corner in image pixels.</summary>
        internal Point Position
        {
            get { return position; }
            set
            {
                position = value;
                Layout();
            }
        }

        internal bool IsProtected
        {
            get { return isProtected; }
            set
            {
                isProtected = value;
                UpdateHandle();
            }
        }

        internal bool IsResizable
        {
            get { return isResizable; }
            set
            {
                isResizable = value;
                UpdateHandle();
            }
        }

        internal string ToolTip
        {
            get { return root.ToolTip as string; }
            set { root.ToolTip = string.IsNullOrEmpty(value) ? null : value; }
        }

        internal double LineWidth
        {
            get { return lineWidth; }
            set
            {
                lineWidth = value;
                Layout();
            }
        }

        internal SolidColorBrush LineBrush
        {
            get { return border.BorderBrush as SolidColorBrush; }
            set { border.BorderBrush = value; }
        }

        internal SolidColorBrush FillBrush
        {
            get { return border.Background as SolidColorBrush; }
            set { border.Background = value; }
        }

        internal Brush KnobBrush
        {
            get { return resizeHandle.Background; }
            set { resizeHandle.Background = value; }
        }

        /// <summary>The annotation's quarter turn; kept with the box, the box itself is drawn upright.</summary>
        internal int Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }


        /// <summary>Places the box from its position, size and zoom.</summary>
        internal void Refresh()
        {
            Layout();
        }

        private void Layout()
        {
            System.Windows.Controls.Canvas.SetLeft(root, position.X * zoom);
            System.Windows.Controls.Canvas.SetTop(root, position.Y * zoom);
            root.Width = Math.Max(0, size.Width * zoom);
            root.Height = Math.Max(0, size.Height * zoom);
            border.BorderThickness = new Thickness(lineWidth * zoom);
        }

        private void UpdateHandle()
        {
            resizeHandle.Visibility = isEnabled && isResizable && !isProtected ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        #endregion

        #region Mouse

        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            changed = false;
            Raise(SelectedSlot);
        }

        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (isProtected || !isMovable || !isEnabled)
                return;
            position = new Point(position.X + e.HorizontalChange / zoom, position.Y + e.VerticalChange / zoom);
            Layout();
            changed = true;
            Raise(LayoutSlot, Size, position);
        }

        private void OnResizeDelta(object sender, DragDeltaEventArgs e)
        {
            if (isProtected || !isResizable)
                return;
            size = new ICSize(Math.Max(1, size.Width + e.HorizontalChange / zoom), Math.Max(1, size.Height + e.VerticalChange / zoom));
            Layout();
            changed = true;
            Raise(LayoutSlot, Size, position);
            e.Handled = true;
        }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (!changed)
                return;
            changed = false;
            Raise(CompletedSlot);
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Raise(DoubleClickSlot);
        }

        private void Raise(int slot, params object[] arguments)
        {
            object[] values = new object[arguments.Length + 1];
            values[0] = this;
            arguments.CopyTo(values, 1);
            foreach (Delegate handler in handlers[slot].ToArray())
                handler.DynamicInvoke(values);
        }

        private void Add(int slot, Delegate handler)
        {
            if (handler != null)
                handlers[slot].Add(handler);
        }

        private void Remove(int slot, Delegate handler)
        {
            handlers[slot].Remove(handler);
        }

        #endregion

        #region The names of each annotation build

        internal delegate void ContainerEventHandler(AnnotationContainer sender);
        internal delegate void ContainerLayoutEventHandler(AnnotationContainer sender, ICSize size, Point position);

        // Ellipse and embedded-image annotations.
        internal event ContainerEventHandler Selected { add { Add(SelectedSlot, value); } remove { Remove(SelectedSlot, value); } }
        internal event ContainerLayoutEventHandler SizeChanged { add { Add(LayoutSlot, value); } remove { Remove(LayoutSlot, value); } }
        internal event ContainerEventHandler Moved { add { Add(DoubleClickSlot, value); } remove { Remove(DoubleClickSlot, value); } }
        internal event ContainerEventHandler Deleted { add { Add(CompletedSlot, value); } remove { Remove(CompletedSlot, value); } }
        internal Grid Canvas { get { return content; } }
        internal Thumb Container { get { return root; } }
        internal ICSize SizeImage { get { return Size; } set { Size = value; } }
        internal Point PositionAnnotation { get { return Position; } set { Position = value; } }
        /// <summary>The ellipse and embedded-image builds pass the zoom under this name.</summary>
        internal double ZIndex { get { return Zoom; } set { Zoom = value; } }
        internal Brush LineKnobBrush { get { return KnobBrush; } set { KnobBrush = value; } }
        internal Brush ContainerKnobBrush { get { return KnobBrush; } set { KnobBrush = value; } }
        internal ab ContainerMinimumSize { get { return (ab)rotation; } set { rotation = (int)value; } }
        internal bool ContainerCanSizeChanged { get { return IsResizable; } set { IsResizable = value; } }
        internal void ResetContainer() { Refresh(); }
        internal enum ab { Degrees0, Degrees90, Degrees180, Degrees270 }

        // Barcode-zone annotation.
        internal delegate void AnnotationControlsSelectedEventHanlder(AnnotationContainer sender);
        internal delegate void AnnotationControlsUnselectedEventHanlder(AnnotationContainer sender);
        internal delegate void AnnotationControlsMovedEventHandler(AnnotationContainer sender, ICSize size, Point position);
        internal delegate void AnnotationControlsResizedEventHandler(AnnotationContainer sender);
        internal event AnnotationControlsSelectedEventHanlder AnnotationControlsSelected { add { Add(SelectedSlot, value); } remove { Remove(SelectedSlot, value); } }
        internal event AnnotationControlsUnselectedEventHanlder AnnotationControlsUnselected { add { Add(DoubleClickSlot, value); } remove { Remove(DoubleClickSlot, value); } }
        internal event AnnotationControlsMovedEventHandler AnnotationControlsMoved { add { Add(LayoutSlot, value); } remove { Remove(LayoutSlot, value); } }
        internal event AnnotationControlsResizedEventHandler AnnotationControlsResized { add { Add(CompletedSlot, value); } remove { Remove(CompletedSlot, value); } }
        internal Thumb Control { get { return root; } }
        internal bool Maskable { get { return IsResizable; } set { IsResizable = value; } }
        internal Style ContainerStyle { get { return (Style)rotation; } set { rotation = (int)value; } }
        internal enum Style { Degrees0, Degrees90, Degrees180, Degrees270 }

        // OCR-zone annotation.
        internal event ContainerEventHandler Activated { add { Add(SelectedSlot, value); } remove { Remove(SelectedSlot, value); } }
        internal event ContainerLayoutEventHandler Resized { add { Add(LayoutSlot, value); } remove { Remove(LayoutSlot, value); } }
        internal event ContainerEventHandler Rotated { add { Add(CompletedSlot, value); } remove { Remove(CompletedSlot, value); } }
        internal Grid ContainerCanvas { get { return content; } }
        internal double RotationAngle { get { return Zoom; } set { Zoom = value; } }
        internal bool CanRotate { get { return IsResizable; } set { IsResizable = value; } }
        internal AnnotationKind Kind { get { return (AnnotationKind)rotation; } set { rotation = (int)value; } }
        internal enum AnnotationKind { Degrees0, Degrees90, Degrees180, Degrees270 }

        // Highlight annotation.
        internal void AddSelectedEventHandler(ContainerEventHandler handler) { Add(SelectedSlot, handler); }
        internal void RemoveSelectedEventHandler(ContainerEventHandler handler) { Remove(SelectedSlot, handler); }
        internal void AddLocationSizeChangedEventHandler(ContainerLayoutEventHandler handler) { Add(LayoutSlot, handler); }
        internal void RemoveLocationSizeChangedEventHandler(ContainerLayoutEventHandler handler) { Remove(LayoutSlot, handler); }
        internal void AddMouseDownEventHandler(ContainerEventHandler handler) { Add(DoubleClickSlot, handler); }
        internal void RemoveMouseDownEventHandler(ContainerEventHandler handler) { Remove(DoubleClickSlot, handler); }
        internal void AddUnSelectedEventHandler(ContainerEventHandler handler) { Add(CompletedSlot, handler); }
        internal void RemoveUnSelectedEventHandler(ContainerEventHandler handler) { Remove(CompletedSlot, handler); }
        internal Grid GetCanvasForAttaching() { return content; }
        internal Thumb GetFeature() { return root; }
        internal void AddIsProtected(bool value) { IsProtected = value; }
        internal void AddToolTipObject(string value) { ToolTip = value; }
        internal void AddPointObject(double value) { Zoom = value; }
        internal void AddSizeObject(ICSize value) { Size = value; }
        /// <summary>The annotation's transformation carries its position (the offset).</summary>
        internal void AddTransformObject(Transform value) { Position = new Point(value.Value.OffsetX, value.Value.OffsetY); }
        internal void AddLineWidthObject(double value) { LineWidth = value; }
        internal void AddBrushColor(SolidColorBrush value) { LineBrush = value; }
        internal void AddFillBrush(SolidColorBrush value) { FillBrush = value; }
        internal void AddBehaviorObject(HighlightBehavior value) { rotation = (int)value; }
        internal void AddStringObject(bool value) { IsResizable = value; }
        internal void RefreshFeature() { Refresh(); }
        internal enum HighlightBehavior { Degrees0, Degrees90, Degrees180, Degrees270 }

        // Hide annotation.
        internal void SetContainerPreviewMouseLeftButtonDown(ContainerEventHandler handler) { Add(SelectedSlot, handler); }
        internal void RemoveContainerPreviewMouseLeftButtonDown(ContainerEventHandler handler) { Remove(SelectedSlot, handler); }
        internal void SetContainerSizeChanged(ContainerLayoutEventHandler handler) { Add(LayoutSlot, handler); }
        internal void RemoveContainerSizeChanged(ContainerLayoutEventHandler handler) { Remove(LayoutSlot, handler); }
        internal void SetContainerPositionChanged(ContainerEventHandler handler) { Add(DoubleClickSlot, handler); }
        internal void RemoveContainerPositionChanged(ContainerEventHandler handler) { Remove(DoubleClickSlot, handler); }
        internal void SetContainerModified(ContainerEventHandler handler) { Add(CompletedSlot, handler); }
        internal void RemoveContainerModified(ContainerEventHandler handler) { Remove(CompletedSlot, handler); }
        internal Grid GetContainerCanvas() { return content; }
        internal Thumb GetContainer() { return root; }
        internal void SetContainerIsProtected(bool value) { IsProtected = value; }
        internal void SetContainerToolTip(string value) { ToolTip = value; }
        internal void SetContainerZoom(double value) { Zoom = value; }
        internal void SetContainerSize(ICSize value) { Size = value; }
        internal void SetContainerPosition(Point value) { Position = value; }
        internal void SetContainerLineWidth(double value) { LineWidth = value; }
        internal void SetContainerBorderBrush(SolidColorBrush value) { LineBrush = value; }
        internal void SetContainerBackground(SolidColorBrush value) { FillBrush = value; }
        internal void SetContainerRotationAngle(RotationAngles value) { rotation = (int)value; }
        internal void SetContainerAllowResizeAndChangePosition(bool value) { IsResizable = value; isMovable = value; }
        internal void RefreshContainerSize() { Refresh(); }
        internal enum RotationAngles { Degrees0, Degrees90, Degrees180, Degrees270 }

        // Stamp annotation.
        internal delegate void AnnotationContainerMouseDownEventHandler(AnnotationContainer sender);
        internal delegate void MouseMoveEventHandler(AnnotationContainer sender);
        internal delegate void AnnotationContainerMouseUpEventHandler(AnnotationContainer sender, ICSize size, Point position);
        internal delegate void AnnotationContainerMouseLeaveEventHandler(AnnotationContainer sender);
        internal void Add_OnMMouseDown(AnnotationContainerMouseDownEventHandler handler) { Add(SelectedSlot, handler); }
        internal void Remove_OnMMouseDown(AnnotationContainerMouseDownEventHandler handler) { Remove(SelectedSlot, handler); }
        internal void Add_OnMouseMove(MouseMoveEventHandler handler) { Add(DoubleClickSlot, handler); }
        internal void Remove_OnMouseMove(MouseMoveEventHandler handler) { Remove(DoubleClickSlot, handler); }
        internal void Add_OnMMouseUp(AnnotationContainerMouseUpEventHandler handler) { Add(LayoutSlot, handler); }
        internal void Remove_OnMMouseUp(AnnotationContainerMouseUpEventHandler handler) { Remove(LayoutSlot, handler); }
        internal void Add_OnMouseLeave(AnnotationContainerMouseLeaveEventHandler handler) { Add(CompletedSlot, handler); }
        internal void Remove_OnMouseLeave(AnnotationContainerMouseLeaveEventHandler handler) { Remove(CompletedSlot, handler); }
        internal bool IsIsolated { get { return IsProtected; } set { IsProtected = value; } }
        internal void Add_ToolTip(string value) { ToolTip = value; }
        internal Grid GetCanvas() { return content; }
        internal void SetResizable(bool value) { IsResizable = value; }
        internal void SetMovable(bool value) { isMovable = value; }
        internal void SetZoomFactor(double value) { Zoom = value; }
        internal void SetVisibility(Visibility value) { root.Visibility = value == Visibility.Visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden; }
        internal void ChangeCursor(Cursor value) { root.Cursor = value; }
        internal void SetBorderWidth(double value) { LineWidth = value; }
        internal void SetBorderColor(SolidColorBrush value) { LineBrush = value; }
        internal void SetBackgroundColor(SolidColorBrush value) { FillBrush = value; }
        internal void HideResizeHandlers() { resizeHandle.Visibility = System.Windows.Visibility.Collapsed; }
        internal enum Visibility { Visible, Hidden }

        // Text annotation.
        internal delegate void aa(AnnotationContainer sender);
        internal delegate void v(AnnotationContainer sender, ICSize size, Point position);
        internal delegate void w(AnnotationContainer sender);
        internal delegate void z(AnnotationContainer sender);
        internal void dw(aa handler) { Add(SelectedSlot, handler); }
        internal void dx(aa handler) { Remove(SelectedSlot, handler); }
        internal void dw(v handler) { Add(LayoutSlot, handler); }
        internal void dx(v handler) { Remove(LayoutSlot, handler); }
        internal void dw(w handler) { Add(DoubleClickSlot, handler); }
        internal void dx(w handler) { Remove(DoubleClickSlot, handler); }
        internal void dw(z handler) { Add(CompletedSlot, handler); }
        internal void dx(z handler) { Remove(CompletedSlot, handler); }
        internal void dy(bool value) { IsProtected = value; }
        internal void dw(string value) { ToolTip = value; }
        internal void dw(double value) { Zoom = value; }
        internal void dw(ICSize value) { Size = value; }
        internal void dw(Point value) { Position = value; }
        internal void dx(double value) { LineWidth = value; }
        internal void dw(SolidColorBrush value) { LineBrush = value; }
        internal void dx(bool value) { IsResizable = value; }
        internal void dw(ab value) { rotation = (int)value; }
        internal void dx(SolidColorBrush value) { FillBrush = value; }
        internal Grid qj() { return content; }
        internal Thumb dw() { return root; }
        internal void qw() { Refresh(); }

        // Zoom-to-zone annotation.
        internal delegate void ClickEventHandler(AnnotationContainer sender);
        internal delegate void PointEventHandler(AnnotationContainer sender, ICSize size, Point position);
        internal delegate void MouseEnterEventHandler(AnnotationContainer sender);
        internal delegate void MouseLeaveEventHandler(AnnotationContainer sender);
        internal void AddEvents(ClickEventHandler handler) { Add(SelectedSlot, handler); }
        internal void RemoveEvents(ClickEventHandler handler) { Remove(SelectedSlot, handler); }
        internal void AddEvents(PointEventHandler handler) { Add(LayoutSlot, handler); }
        internal void RemoveEvents(PointEventHandler handler) { Remove(LayoutSlot, handler); }
        internal void AddEvents(MouseEnterEventHandler handler) { Add(DoubleClickSlot, handler); }
        internal void RemoveEvents(MouseEnterEventHandler handler) { Remove(DoubleClickSlot, handler); }
        internal void AddEvents(MouseLeaveEventHandler handler) { Add(CompletedSlot, handler); }
        internal void RemoveEvents(MouseLeaveEventHandler handler) { Remove(CompletedSlot, handler); }
        internal Grid mm_Container { get { return content; } }
        internal void SetProtectedThumb(bool value) { IsProtected = value; }
        internal void SetToolTip(string value) { ToolTip = value; }
        internal void SetZoom(double value) { Zoom = value; }
        internal void SetSize(ICSize value) { Size = value; }
        internal void SetPoint(Point value) { Position = value; }
        internal void SetLineWidth(double value) { LineWidth = value; }
        internal void SetLineStroke(SolidColorBrush value) { LineBrush = value; }
        internal void SetLineVisibility(bool value) { border.BorderThickness = value ? new Thickness(lineWidth * zoom) : new Thickness(0); }
        internal void SetShape(int value) { rotation = value; }
        internal void SetFillStroke(SolidColorBrush value) { FillBrush = value; }
        internal void UpdateSelection() { Refresh(); UpdateHandle(); }

        #endregion
    }
}
