/*
 * Draws one editable straight-line annotation on a Canvas, with an optional two-stroke arrowhead
 * at its end and two square thumbs that mark the start and end points. Canvas_Loaded builds the
 * line path, the arrow paths and the thumbs inside this control, while GetLayer builds a separate
 * copy in a new canvas. Both place these parts at the stored start and end points, which are kept
 * in zoomed container coordinates; the MoveStartPoint and EndSize properties convert them through
 * ZoomRatio. Pressing the line starts a body drag that the parent canvas's mouse moves carry out,
 * while dragging a thumb moves only its own end, and neither may leave the parent's bounds.
 * Changes are reported through DragingChanged, and presses, double clicks and finished drags
 * through MouseDownEvent, PopupEditChanged and PopupMenuEvent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using CyraNia.SL.Utilities;
namespace CyraNia.SL.Imaging.Annotations
{
    /// <summary>
    /// 线容器类\n
    /// Line container class
    /// </summary>
    internal sealed partial class LineContainer : Canvas, IDisposable
    {

        /// <summary>
        /// Always this control itself; the line, arrows and thumbs built on load are added to it.
        /// </summary>
        Canvas m_DefaultCanvas;
        /// <summary>
        /// Handles in build order: index 0 is the start thumb and index 1 the end thumb. GetLayer
        /// appends a further pair, and body drags and ChangeThumb move only the first two.
        /// </summary>
        List<Thumb> m_Thumb = new List<Thumb>();
        /// <summary>
        /// Shared by every LineContainer: each press on a line raises it by one and gives that
        /// container the new value as its ZIndex, so the most recently pressed line is drawn above
        /// the others.
        /// </summary>
        internal static int m_CurrentMaxZorder = 0;
        /// <summary>
        /// Set from Parent in Canvas_Loaded when the parent is a Canvas; its mouse events drive
        /// body drags, and its ActualWidth and ActualHeight bound every move in IsValid and size
        /// the arrows.
        /// </summary>
        Canvas m_ParentContainer = null;
        /// <summary>
        /// True while the thumbs are shown; written by SetIsVisible and read by IsVisible and
        /// BuildThumb.
        /// </summary>
        bool m_IsShow = false;
        bool m_AllowDrag = true;
        /// <summary>
        /// Factor between the unzoomed values exposed through MoveStartPoint and EndSize and the
        /// container coordinates stored in the fields below; a zero value would make the getters
        /// divide by zero.
        /// </summary>
        double m_ZoomRatio = 1;
        string m_ToolTip = string.Empty;
        /// <summary>
        /// Start point in container coordinates, the same values given to the start thumb and to
        /// the line figure's StartPoint.
        /// </summary>
        Point m_MoveStartPoint = new Point(0, 0);
        /// <summary>
        /// Absolute end point in container coordinates despite its name: Width holds X and Height
        /// holds Y, matching the end thumb and the line segment's Point.
        /// </summary>
        ICSize m_EndSize = new ICSize(0, 0);
        /// <summary>
        /// Parent-relative mouse position at the last press or move of a body drag; each move
        /// shifts the line by the difference from it.
        /// </summary>
        Point m_LineTem = new Point(0, 0);
        bool m_AllowMove = false;
        /// <summary>
        /// True from a press on the line or an arrow until the next button release or a refused
        /// move; only then does the parent's MouseMove shift the line.
        /// </summary>
        bool m_mouseDown = false;
        /// <summary>
        /// Backs CanEdit, which decides in GetEndSize and SetEndSize whether the end point is
        /// scaled by ZoomRatio.
        /// </summary>
        bool canEd = false;
        /// <summary>
        /// Backs Connecting; when true at build time the two arrow paths are created, and DrawArrow
        /// updates them.
        /// </summary>
        bool m_IsConnecting = false;
        ArrowStyleEnum m_ArrowStyle = ArrowStyleEnum.None;
        /// <summary>
        /// Attached to the line path in the constructor; its DoubleClicked event is routed to
        /// PopupEdit, and Dispose releases it.
        /// </summary>
        DoubleClickHelper dc = null;
        /// <summary>
        /// Main line path. Its geometry is one figure with a single segment, so the figure's
        /// StartPoint is the line's start and the segment's Point its end.
        /// </summary>
        System.Windows.Shapes.Path m_Line;
        PathFigure m_LineFigure;
        LineSegment m_LineSegment;
        /// <summary>
        /// Two arrow strokes, built only when Connecting is true. Each is a short segment ending at
        /// the line's end point, turned about that point by DrawArrow.
        /// </summary>
        System.Windows.Shapes.Path m_LineArrow1;
        PathFigure m_LineArrow1Figure;
        LineSegment m_LineArrow1Segment;
        System.Windows.Shapes.Path m_LineArrow2;
        PathFigure m_LineArrow2Figure;
        LineSegment m_LineArrow2Segment;
        /// <summary>
        /// Read only when the paths are built: Canvas_Loaded multiplies it by ZoomRatio, GetLayer
        /// uses it as is, and a later set doesn't restyle a built path.
        /// </summary>
        double m_LineThickness;
        SolidColorBrush m_LineColor;
        /// <summary>
        /// Backing delegates for the four events; each is null while nobody subscribes, so every
        /// raise checks for null first.
        /// </summary>
        MouseDownEventHandler m_MouseDownEvent;
        DragingChangedEventHandler m_DragingChanged;
        PopupEditEventHandler m_PopupEditEvent;
        PopupMenuEventHandler m_PopupMenuEvent;

        /// <summary>
        /// 初始化线容器对象(新)\n
        /// Initial line container
        /// </summary>
        internal LineContainer()
        {
            InitializeComponent();
            m_DefaultCanvas = this;

            // The line path is created here rather than on load, so the double click helper and
            // mouse handlers are attached only once; its geometry is added in Canvas_Loaded.
            m_Line = new System.Windows.Shapes.Path();
            dc = new DoubleClickHelper(m_Line);
            dc.DoubleClicked += new DoubleClickHelper.DoubleClickedEventHandler(PopupEdit);
            // Pressing the line starts a body drag, and releasing it asks for the popup menu.
            m_Line.MouseLeftButtonDown += new MouseButtonEventHandler(m_Line_MouseLeftButtonDown);
            m_Line.MouseLeftButtonUp += new MouseButtonEventHandler(m_Line_MouseLeftButtonUp);

        }

        /// <summary>
        /// 获取线所在的父容器\n
        /// Gets container that contains the line
        /// </summary>
        internal Canvas DefaultCanvas
        {
            get { return m_DefaultCanvas; }
        }

        /// <summary>
        /// The main line path; after GetLayer this returns the path built for that layer rather
        /// than the one inside this control.
        /// </summary>
        internal System.Windows.Shapes.Path Line
        {
            get { return m_Line; }
        }

        /// <summary>
        /// 获取或设置是否显示编辑对话框\n
        /// Gets or sets whether to show edit dialog
        /// </summary>
        internal bool CanEdit
        {
            // Chooses the conversion in GetEndSize and SetEndSize: when false the end point is
            // divided or multiplied by ZoomRatio, when true it is used unscaled.
            get { return canEd; }
            set { canEd = value; }
        }

        /// <summary>
        /// 获取或设置是否显示连接点\n
        /// Gets or sets whether to show the connecting
        /// </summary>
        internal bool Connecting
        {
            // Only Canvas_Loaded and GetLayer create the arrow paths, and only when this is true
            // at the moment they run.
            get { return m_IsConnecting; }
            set { m_IsConnecting = value; }
        }


        /// <summary>
        /// 获取线结束点在容器中的位置,已考虑缩放比例\n
        /// Gets the end point of line in the container, with the zoom factor considered
        /// </summary>
        internal ICSize EndSize
        {
            // Offset from the start point to the end point, not an absolute point; GetEndSize and
            // SetEndSize hold the scaling and a worked example. Setting it reads the current
            // MoveStartPoint, so set that first.
            get { return GetEndSize(); }
            set { SetEndSize(value); }
        }

        /// <summary>
        /// 获取线开始点在容器中的位置,已考虑缩放比例\n
        /// Gets the start point of line in the container, with the zoom factor considered
        /// </summary>
        internal Point MoveStartPoint
        {
            // Unzoomed start point. Setting it neither moves the stored end point nor moves the
            // thumbs; they are placed on load or by ChangeThumb.
            get { return GetMoveStartPoint(); }
            set { SetMoveStartPoint(value); }
        }

        /// <summary>
        /// 获取或设置缩放比例(大于零，大于1表示放大，小于1表示缩小)\n
        /// Gets or sets zoom factor (greater than zero, greater than 1 means increase, less than 1 means reduce)
        /// </summary>
        internal double ZoomRatio
        {
            // Only stores the factor. The stored container points keep their values, so after a
            // change the MoveStartPoint and EndSize getters report them divided by the new factor.
            get { return m_ZoomRatio; }
            set { m_ZoomRatio = value; }
        }

        /// <summary>
        /// 获取或设置是否可拖动\n
        /// Gets or sets whether to allow drag
        /// </summary>
        internal bool AllowDrag
        {
            // Checked only for thumb drags in ResizeThumb_DragDelta; body drags of the whole line
            // ignore it.
            get { return m_AllowDrag; }
            set { m_AllowDrag = value; }
        }

        /// <summary>
        /// 获取或设置箭头的样式\n
        /// Gets or sets the style of arrow
        /// </summary>
        internal ArrowStyleEnum ArrowStyle
        {
            get { return m_ArrowStyle; }
            set
            {
                // StdArrow2D is stored as None; every other value is kept as given.
                if (value == ArrowStyleEnum.StdArrow2D)
                    m_ArrowStyle = ArrowStyleEnum.None;
                else
                    m_ArrowStyle = value;
            }
        }

        /// <summary>
        /// 获取或设置是否可用\n
        /// Gets or sets whether to enable
        /// </summary>
        internal bool AllowMove
        {
            get { return m_AllowMove; }
            set { m_AllowMove = value; }
        }

        /// <summary>
        /// 获取或设置提示文本\n
        /// Gets or sets the tooltip text
        /// </summary>
        internal string ToolTip
        {
            get { return m_ToolTip; }
            set
            {
                m_ToolTip = value;
                // Null or empty clears the tooltip; it is attached to the main line path only, not
                // to the arrows or thumbs.
                if (string.IsNullOrEmpty(m_ToolTip))
                    ToolTipService.SetToolTip(m_Line, null);
                else
                    ToolTipService.SetToolTip(m_Line, m_ToolTip);
            }
        }

        /// <summary>
        /// 获取或设置线宽度\n
        /// Gets or sets the width of line
        /// </summary>
        internal double LineThickness
        {
            get { return m_LineThickness; }
            set { m_LineThickness = value; }
        }

        /// <summary>
        /// 获取或设置线颜色\n
        /// Gets or sets the color of line
        /// </summary>
        internal SolidColorBrush LineColor
        {
            // Read when the paths are built, like LineThickness; the arrows copy it from the
            // line's Stroke.
            get { return m_LineColor; }
            set { m_LineColor = value; }
        }


        /// <summary>
        /// Canvas被加载时事件\n
        /// Event raised when canvas is loaded
        /// </summary>
        private void Canvas_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a Canvas parent works: without one, neither the handlers nor the geometry nor
            // the thumbs are built, while later drags, IsValid and DrawArrow all read this field.
            m_ParentContainer = Parent as Canvas;
            if (m_ParentContainer == null)
            {
                return;
            }

            // Handling the parent's mouse events lets the pointer leave the thin line and still
            // move it. Canvas_Unloaded detaches them, so each load attaches them again.
            m_ParentContainer.MouseMove += new MouseEventHandler(m_ParentContainer_MouseMove);
            m_ParentContainer.MouseLeftButtonUp += new MouseButtonEventHandler(m_ParentContainer_MouseLeftButtonUp);

            // A control that is added again keeps the line and handles built on its first load.
            if (m_Line.Parent != null)
            {
                return;
            }


            // Stroke width is scaled by the zoom factor at load. The geometry starts at the
            // origin, and InitialThumb then moves both ends to the stored points.
            m_Line.StrokeThickness = LineThickness * m_ZoomRatio;
            m_Line.Stroke = LineColor;
            m_LineFigure = new PathFigure();
            m_LineFigure.StartPoint = new Point(0, 0);
            m_LineSegment = new LineSegment();
            m_LineSegment.Point = new Point(0, 0);
            m_LineFigure.Segments.Add(m_LineSegment);
            PathGeometry geometry = new PathGeometry();
            geometry.Figures = new PathFigureCollection();
            geometry.Figures.Add(m_LineFigure);
            m_Line.Data = geometry;
            m_DefaultCanvas.Children.Add(m_Line);

            // The arrow strokes get the same mouse handlers as the line, so pressing an arrow also
            // starts a body drag.
            if (Connecting)
            {
                m_LineArrow1 = new System.Windows.Shapes.Path();
                m_LineArrow1.MouseLeftButtonDown += new MouseButtonEventHandler(m_Line_MouseLeftButtonDown);
                m_LineArrow1.MouseLeftButtonUp += new MouseButtonEventHandler(m_Line_MouseLeftButtonUp);
                m_LineArrow1.StrokeThickness = LineThickness * m_ZoomRatio;
                m_LineArrow1.Stroke = LineColor;
                m_LineArrow1.Stroke = m_Line.Stroke;
                m_LineArrow1.StrokeThickness = m_Line.StrokeThickness;
                m_LineArrow1Figure = new PathFigure();
                m_LineArrow1Figure.StartPoint = new Point(0, 0);
                m_LineArrow1Segment = new LineSegment();
                m_LineArrow1Segment.Point = new Point(0, 0);
                m_LineArrow1Figure.Segments.Add(m_LineArrow1Segment);
                geometry = new PathGeometry();
                geometry.Figures = new PathFigureCollection();
                geometry.Figures.Add(m_LineArrow1Figure);
                m_LineArrow1.Data = geometry;
                m_DefaultCanvas.Children.Add(m_LineArrow1);

                m_LineArrow2 = new System.Windows.Shapes.Path();
                m_LineArrow2.MouseLeftButtonDown += new MouseButtonEventHandler(m_Line_MouseLeftButtonDown);
                m_LineArrow2.MouseLeftButtonUp += new MouseButtonEventHandler(m_Line_MouseLeftButtonUp);
                m_LineArrow2.StrokeThickness = LineThickness * m_ZoomRatio;
                m_LineArrow2.Stroke = LineColor;
                m_LineArrow2.Stroke = m_Line.Stroke;
                m_LineArrow2.StrokeThickness = m_Line.StrokeThickness;
                m_LineArrow2Figure = new PathFigure();
                m_LineArrow2Figure.StartPoint = new Point(0, 0);
                m_LineArrow2Segment = new LineSegment();
                m_LineArrow2Segment.Point = new Point(0, 0);
                m_LineArrow2Figure.Segments.Add(m_LineArrow2Segment);
                geometry = new PathGeometry();
                geometry.Figures = new PathFigureCollection();
                geometry.Figures.Add(m_LineArrow2Figure);
                m_LineArrow2.Data = geometry;
                m_DefaultCanvas.Children.Add(m_LineArrow2);
            }

            // Must come after the geometry is built, because it writes the stored points into
            // m_LineFigure and m_LineSegment and then draws the arrows.
            InitialThumb(m_DefaultCanvas);
        }


        /// <summary>
        /// Canvas被卸载时事件\n
        /// Event raised when canvas is unloaded
        /// </summary>
        private void Canvas_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading detaches only the parent handlers; Canvas_Loaded attaches them again.
            if (m_ParentContainer != null)
            {
                // Removing with new delegate instances works because delegates compare equal when
                // their target and method match.
                m_ParentContainer.MouseMove -= new MouseEventHandler(m_ParentContainer_MouseMove);
                m_ParentContainer.MouseLeftButtonUp -= new MouseButtonEventHandler(m_ParentContainer_MouseLeftButtonUp);
            }
        }

        /// <summary>
        /// 弹出子编辑菜单\n
        /// Popup child edit toolbar
        /// </summary>
        /// <param name="element"></param>
        private void PopupEdit(FrameworkElement element)
        {
            // Raised for each double click reported by the helper on the line; the element
            // argument is not passed on, and subscribers receive this container.
            if (m_PopupEditEvent != null)
            {
                m_PopupEditEvent(this);
            }
        }

        private void m_Line_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {


            // Order of steps: subscribers hear of the press first. Then the thumbs are shown and
            // the container moves to the top of the z order. Finally DragingChanged reports the
            // current unzoomed end offset and start point, all before the drag begins.
            if (m_MouseDownEvent != null)
            {
                m_MouseDownEvent(this);
            }

            SetIsVisible(Visibility.Visible);
            m_CurrentMaxZorder++;
            Canvas.SetZIndex(m_DefaultCanvas, m_CurrentMaxZorder);

            if (m_DragingChanged != null)
            {
                m_DragingChanged(this, EndSize, MoveStartPoint);
            }
            // SetIsVisible has just set the shown flag, so the drag starts from this position,
            // taken relative to the parent canvas like the positions read in the parent's
            // MouseMove.
            if (IsVisible)
            {
                m_mouseDown = true;
                m_LineTem = e.GetPosition(m_ParentContainer);
            }

        }


        /// <summary>
        /// Runs for every mouse move over the parent, including moves not meant for this line; it
        /// acts only while a body drag is active.
        /// </summary>
        private void m_ParentContainer_MouseMove(object sender, MouseEventArgs e)
        {

            if (m_mouseDown && IsVisible)
            {
                // Worked example: a last position of (100, 50) and a pointer now at (110, 45) give
                // a shift of (10, -5). A start thumb at (20, 30) goes to (30, 25), and the end
                // thumb moves by the same amount.
                Point p = e.GetPosition(m_ParentContainer);
                double _dx = p.X - m_LineTem.X;
                double _dy = p.Y - m_LineTem.Y;

                // Storing the position each time makes the shift incremental, so the line follows
                // the pointer by the movement since the last event.
                m_LineTem.X = p.X;
                m_LineTem.Y = p.Y;

                double _left = Canvas.GetLeft(m_Thumb[0]) + _dx;
                double _top = Canvas.GetTop(m_Thumb[0]) + _dy;
                // A start or end point outside the canvas ends the drag and raises the menu request
                // instead of moving.
                if (!IsValid(_left, _top) || !IsValid(Canvas.GetLeft(m_Thumb[1]) + _dx, Canvas.GetTop(m_Thumb[1]) + _dy))
                {
                    m_mouseDown = false;
                    if (m_PopupMenuEvent != null)
                    {
                        m_PopupMenuEvent(this);
                    }
                    return;
                }
                // Start point, start thumb and line figure move together, so the stored field, the
                // handle and the drawn line agree.
                m_MoveStartPoint.X = _left;
                m_MoveStartPoint.Y = _top;
                Canvas.SetLeft(m_Thumb[0], _left);
                Canvas.SetTop(m_Thumb[0], _top);
                m_LineFigure.StartPoint = new Point(_left, _top);


                _left = Canvas.GetLeft(m_Thumb[1]) + _dx;
                _top = Canvas.GetTop(m_Thumb[1]) + _dy;
                // The end point was already checked before the start point was applied.
                if (!IsValid(_left, _top))
                {
                    m_mouseDown = false;
                    if (m_PopupMenuEvent != null)
                    {
                        m_PopupMenuEvent(this);
                    }
                    return;
                }
                // The end thumb and line segment move by the same shift, which keeps the line's
                // length and direction.
                this.m_EndSize.Width = _left;
                this.m_EndSize.Height = _top;
                Canvas.SetLeft(m_Thumb[1], _left);
                Canvas.SetTop(m_Thumb[1], _top);
                m_LineSegment.Point = new Point(_left, _top);

                // The arrows are redrawn from the new end point before subscribers receive the
                // unzoomed values.
                DrawArrow();

                if (m_DragingChanged != null)
                {
                    m_DragingChanged(this, EndSize, MoveStartPoint);
                }

            }

        }

        private void m_Line_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends the body drag and asks for the popup menu; the parent's own button-up handler
            // below only ends the drag.
            m_mouseDown = false;
            if (m_PopupMenuEvent != null)
            {
                m_PopupMenuEvent(this);
            }
        }

        private void m_ParentContainer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release anywhere over the parent ends a body drag, even when it happens off the
            // line.
            m_mouseDown = false;
        }

        private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
        }


        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // With dragging off, thumb moves are ignored, but DragCompleted still raises the popup
            // menu request.
            if (!AllowDrag)
            {
                return;
            }

            ResizeNoRotation(sender, e);
        }

        private void ResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Raised after every thumb drag, whether or not AllowDrag let it move the point.
            if (m_PopupMenuEvent != null)
            {
                m_PopupMenuEvent(this);
            }
        }

        /// <summary>
        /// 获取或设置连接点是否可见\n
        /// Gets or sets whether the thumbs are visible
        /// </summary>
        internal bool IsVisible
        {
            // Reports the last state set through SetIsVisible; SetSelected changes thumb
            // visibility without touching it.
            get { return m_IsShow; }
            set
            {
                // Applies to every thumb in m_Thumb, including any pair appended by GetLayer.
                if (value)
                    SetIsVisible(Visibility.Visible);
                else
                    SetIsVisible(Visibility.Collapsed);
            }
        }

        /// <summary>
        /// 弹出菜单事件\n
        /// Event raised when popuping menu
        /// </summary>
        internal event PopupMenuEventHandler PopupMenuEvent
        {
            add
            {
                // Lock-free add: read the current delegate list, build a combined one, and install
                // it with CompareExchange only if the field still holds what was read. If another
                // add or remove got in between, the loop retries with the newly seen value, so no
                // subscription is lost.
                PopupMenuEventHandler handle = this.m_PopupMenuEvent;
                PopupMenuEventHandler handle3;
                do
                {
                    handle3 = handle;
                    PopupMenuEventHandler handle4 = (PopupMenuEventHandler)Delegate.Combine(handle3, value);
                    handle = Interlocked.CompareExchange<PopupMenuEventHandler>(ref this.m_PopupMenuEvent, handle4, handle3);
                }
                while (handle != handle3);
            }
            remove
            {
                // Same retry loop as add, but with Delegate.Remove. Removing a handler that isn't
                // subscribed leaves the list as it was, and removing the last one leaves the field
                // null.
                PopupMenuEventHandler handle = this.m_PopupMenuEvent;
                PopupMenuEventHandler handle3;
                do
                {
                    handle3 = handle;
                    PopupMenuEventHandler handle4 = (PopupMenuEventHandler)Delegate.Remove(handle3, value);
                    handle = Interlocked.CompareExchange<PopupMenuEventHandler>(ref this.m_PopupMenuEvent, handle4, handle3);
                }
                while (handle != handle3);
            }
        }

        /// <summary>
        /// 拖动或改变大小事件\n
        /// Event raised when dragging or resizing
        /// </summary>
        internal event DragingChangedEventHandler DragingChanged
        {
            add
            {
                // Same compare-and-swap loop as PopupMenuEvent, for the drag and resize
                // notifications.
                DragingChangedEventHandler handle = this.m_DragingChanged;
                DragingChangedEventHandler handle3;
                do
                {
                    handle3 = handle;
                    DragingChangedEventHandler handle4 = (DragingChangedEventHandler)Delegate.Combine(handle3, value);
                    handle = Interlocked.CompareExchange<DragingChangedEventHandler>(ref this.m_DragingChanged, handle4, handle3);
                }
                while (handle != handle3);
            }
            remove
            {
                DragingChangedEventHandler handle = this.m_DragingChanged;
                DragingChangedEventHandler handle3;
                do
                {
                    handle3 = handle;
                    DragingChangedEventHandler handle4 = (DragingChangedEventHandler)Delegate.Remove(handle3, value);
                    handle = Interlocked.CompareExchange<DragingChangedEventHandler>(ref this.m_DragingChanged, handle4, handle3);
                }
                while (handle != handle3);
            }
        }

        /// <summary>
        /// 单击事件\n
        /// Event raised when clicking
        /// </summary>
        internal event MouseDownEventHandler MouseDownEvent
        {
            add
            {
                // Same compare-and-swap loop, for notifications of a press on the line or an
                // arrow.
                MouseDownEventHandler handle = this.m_MouseDownEvent;
                MouseDownEventHandler handle3;
                do
                {
                    handle3 = handle;
                    MouseDownEventHandler handle4 = (MouseDownEventHandler)Delegate.Combine(handle3, value);
                    handle = Interlocked.CompareExchange<MouseDownEventHandler>(ref this.m_MouseDownEvent, handle4, handle3);
                }
                while (handle != handle3);
            }
            remove
            {
                MouseDownEventHandler handle = this.m_MouseDownEvent;
                MouseDownEventHandler handle3;
                do
                {
                    handle3 = handle;
                    MouseDownEventHandler handle4 = (MouseDownEventHandler)Delegate.Remove(handle3, value);
                    handle = Interlocked.CompareExchange<MouseDownEventHandler>(ref this.m_MouseDownEvent, handle4, handle3);
                }
                while (handle != handle3);
            }
        }

        /// <summary>
        /// 弹出编辑事件\n
        /// Event raised when popuping edit
        /// </summary>
        internal event PopupEditEventHandler PopupEditChanged
        {
            add
            {
                // Same compare-and-swap loop, for the double click notification raised through
                // PopupEdit.
                PopupEditEventHandler handle = this.m_PopupEditEvent;
                PopupEditEventHandler handle3;
                do
                {
                    handle3 = handle;
                    PopupEditEventHandler handle4 = (PopupEditEventHandler)Delegate.Combine(handle3, value);
                    handle = Interlocked.CompareExchange<PopupEditEventHandler>(ref this.m_PopupEditEvent, handle4, handle3);
                }
                while (handle != handle3);
            }
            remove
            {
                PopupEditEventHandler handle = this.m_PopupEditEvent;
                PopupEditEventHandler handle3;
                do
                {
                    handle3 = handle;
                    PopupEditEventHandler handle4 = (PopupEditEventHandler)Delegate.Remove(handle3, value);
                    handle = Interlocked.CompareExchange<PopupEditEventHandler>(ref this.m_PopupEditEvent, handle4, handle3);
                }
                while (handle != handle3);
            }
        }

        #region 私有方法\nprivate methord

        /// <summary>
        /// 初始化链接点\n
        /// Initial thumb
        /// </summary>
        /// <param name="container"></param>
        private void InitialThumb(Canvas container)
        {
            // The start thumb goes to the stored start point. Both thumbs are 12 by 12 with a
            // margin of -6 on the left and top, so each is centred on its point instead of hanging
            // below and right of it.
            double _left = m_MoveStartPoint.X;
            double _top = m_MoveStartPoint.Y;
            Cursor curcor = System.Windows.Input.Cursors.Arrow;
            Thumb thumb = BuildThumb(12, 12, curcor,
                new Thickness(-6, -6, 0, 0), 0);
            // Added first so it lands at index 0, the index that body drags use for the start
            // point.
            m_Thumb.Add(thumb);
            Canvas.SetLeft(thumb, _left);
            Canvas.SetTop(thumb, _top);
            m_LineFigure.StartPoint = new Point(_left, _top);
            container.Children.Add(m_Thumb[0]);

            // m_EndSize holds the absolute end point, so its Width and Height serve as X and Y.
            _left = m_EndSize.Width;
            _top = m_EndSize.Height;
            thumb = BuildThumb(12, 12, curcor,
                new Thickness(-6, -6, 0, 0), 1);
            m_Thumb.Add(thumb);
            Canvas.SetLeft(thumb, _left);
            Canvas.SetTop(thumb, _top);
            m_LineSegment.Point = new Point(_left, _top);
            container.Children.Add(m_Thumb[1]);

            // The arrow direction depends on both ends, so the arrows are drawn only once both
            // points are set.
            DrawArrow();
        }

        /// <summary>
        /// 获取线所在的父容器\n
        /// Gets container that contains the line
        /// </summary>
        /// <returns></returns>
        /// <summary>
        /// Shows the end point handles of a selected line and hides them otherwise.
        /// </summary>
        internal void SetSelected(bool selected)
        {
            // Sets every thumb in the list but leaves m_IsShow alone, so IsVisible and BuildThumb
            // keep the earlier shown state.
            foreach (Thumb thumb in m_Thumb)
                thumb.Visibility = selected ? Visibility.Visible : Visibility.Collapsed;
        }

        internal void SetAnnotationSelection(bool selected)
        {
            SetSelected(selected);
        }

        internal Canvas GetLayer()
        {
            // Builds a separate copy of the line in a new canvas. Unlike Canvas_Loaded it uses the
            // unscaled LineThickness and doesn't add the parts to this control.
            Canvas canvas = new Canvas();

            // The field is replaced, so later updates through m_LineFigure and m_LineSegment go to
            // this copy, not to the path built on load.
            m_Line = new System.Windows.Shapes.Path();
            m_Line.StrokeThickness = LineThickness;
            m_Line.Stroke = LineColor;
            m_LineFigure = new PathFigure();
            m_LineFigure.StartPoint = new Point(0, 0);
            m_LineSegment = new LineSegment();
            m_LineSegment.Point = new Point(0, 0);
            m_LineFigure.Segments.Add(m_LineSegment);
            PathGeometry geometry = new PathGeometry();
            geometry.Figures = new PathFigureCollection();
            geometry.Figures.Add(m_LineFigure);
            m_Line.Data = geometry;
            canvas.Children.Add(m_Line);

            // When Connecting is true, the arrow paths and their figure and segment fields are
            // replaced in the same way.
            if (Connecting)
            {
                m_LineArrow1 = new System.Windows.Shapes.Path();
                m_LineArrow1.MouseLeftButtonDown += new MouseButtonEventHandler(m_Line_MouseLeftButtonDown);
                m_LineArrow1.MouseLeftButtonUp += new MouseButtonEventHandler(m_Line_MouseLeftButtonUp);
                m_LineArrow1.StrokeThickness = LineThickness;
                m_LineArrow1.Stroke = LineColor;
                m_LineArrow1.Stroke = m_Line.Stroke;
                m_LineArrow1.StrokeThickness = m_Line.StrokeThickness;
                m_LineArrow1Figure = new PathFigure();
                m_LineArrow1Figure.StartPoint = new Point(0, 0);
                m_LineArrow1Segment = new LineSegment();
                m_LineArrow1Segment.Point = new Point(0, 0);
                m_LineArrow1Figure.Segments.Add(m_LineArrow1Segment);
                geometry = new PathGeometry();
                geometry.Figures = new PathFigureCollection();
                geometry.Figures.Add(m_LineArrow1Figure);
                m_LineArrow1.Data = geometry;
                canvas.Children.Add(m_LineArrow1);

                m_LineArrow2 = new System.Windows.Shapes.Path();
                m_LineArrow2.MouseLeftButtonDown += new MouseButtonEventHandler(m_Line_MouseLeftButtonDown);
                m_LineArrow2.MouseLeftButtonUp += new MouseButtonEventHandler(m_Line_MouseLeftButtonUp);
                m_LineArrow2.StrokeThickness = LineThickness;
                m_LineArrow2.Stroke = LineColor;
                m_LineArrow2.Stroke = m_Line.Stroke;
                m_LineArrow2.StrokeThickness = m_Line.StrokeThickness;
                m_LineArrow2Figure = new PathFigure();
                m_LineArrow2Figure.StartPoint = new Point(0, 0);
                m_LineArrow2Segment = new LineSegment();
                m_LineArrow2Segment.Point = new Point(0, 0);
                m_LineArrow2Figure.Segments.Add(m_LineArrow2Segment);
                geometry = new PathGeometry();
                geometry.Figures = new PathFigureCollection();
                geometry.Figures.Add(m_LineArrow2Figure);
                m_LineArrow2.Data = geometry;
                canvas.Children.Add(m_LineArrow2);
            }


            // The new thumbs are appended, so m_Thumb then holds more than two entries while
            // indexes 0 and 1 remain the first pair.
            double _left = m_MoveStartPoint.X;
            double _top = m_MoveStartPoint.Y;
            Cursor curcor = System.Windows.Input.Cursors.Arrow;
            Thumb thumb = BuildThumb(12, 12, curcor,
                new Thickness(-6, -6, 0, 0), 0);
            m_Thumb.Add(thumb);
            Canvas.SetLeft(thumb, _left);
            Canvas.SetTop(thumb, _top);
            m_LineFigure.StartPoint = new Point(_left, _top);
            canvas.Children.Add(thumb);

            _left = m_EndSize.Width;
            _top = m_EndSize.Height;
            thumb = BuildThumb(12, 12, curcor,
                new Thickness(-6, -6, 0, 0), 1);
            m_Thumb.Add(thumb);
            Canvas.SetLeft(thumb, _left);
            Canvas.SetTop(thumb, _top);
            m_LineSegment.Point = new Point(_left, _top);
            canvas.Children.Add(thumb);

            // When Connecting is true, DrawArrow reads the parent's size, so m_ParentContainer
            // must already have been set by a load.
            DrawArrow();

            return canvas;
        }

        /// <summary>
        /// 非旋转改变大小\n
        /// Resize the line without rotating
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void ResizeNoRotation(object obj, DragDeltaEventArgs e)
        {
            Thumb thumb = default(Thumb);
            Thumb tempThumb = obj as Thumb;
            bool bChange = false;
            // BuildThumb set Tag: 0 moves the start point and 1 the end point; other values leave
            // both alone.
            switch ((int)((FrameworkElement)tempThumb).Tag)
            {
                case 0:
                    thumb = tempThumb;
                    // Worked example: a start thumb at (40, 40) in a 200 by 100 parent with a
                    // change of (5, 0). Top stays 40 and left becomes 45; the vertical step is
                    // skipped because its change is zero, and the horizontal step moves the point
                    // to (45, 40).
                    double top = Canvas.GetTop(thumb) + e.VerticalChange;
                    double left = Canvas.GetLeft(thumb) + e.HorizontalChange;

                    // Both steps test the combined new point, so a move that would put either
                    // coordinate on or past an edge is refused in full rather than clamped.
                    if (e.VerticalChange != 0 && IsValid(left, top))
                    {
                        bChange = true;
                        m_MoveStartPoint.Y = top;
                        Canvas.SetTop(thumb, top);
                    }
                    if (e.HorizontalChange != 0 && IsValid(left, top))
                    {
                        bChange = true;
                        m_MoveStartPoint.X = left;
                        Canvas.SetLeft(thumb, left);
                    }
                    // Only a move that passed a check updates the line's start, which keeps the
                    // line on the thumb.
                    if (bChange)
                    {
                        m_LineFigure.StartPoint = new Point(left, top);
                    }
                    break;
                case 1:
                    thumb = tempThumb;
                    top = Canvas.GetTop(thumb) + e.VerticalChange;
                    left = Canvas.GetLeft(thumb) + e.HorizontalChange;

                    // The same checks for the end point, whose result is written into m_EndSize,
                    // the end thumb and the line segment.
                    if (e.VerticalChange != 0 && IsValid(left, top))
                    {
                        bChange = true;
                        m_EndSize.Height = top;
                        Canvas.SetTop(thumb, top);
                    }
                    if (e.HorizontalChange != 0 && IsValid(left, top))
                    {
                        bChange = true;
                        m_EndSize.Width = left;
                        Canvas.SetLeft(thumb, left);
                    }
                    if (bChange)
                    {
                        m_LineSegment.Point = new Point(left, top);
                    }
                    break;
            }

            // Arrows are redrawn on every delta, but subscribers hear only of moves that were
            // applied.
            DrawArrow();
            if (bChange && m_DragingChanged != null)
            {
                m_DragingChanged(this, EndSize, MoveStartPoint);
            }
        }

        /// <summary>
        /// 快速构建一个连接控件\n
        /// Fast build a thumb
        /// </summary>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="cursor"></param>
        /// <param name="margin"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        private Thumb BuildThumb(double? height, double? width, Cursor cursor, Thickness margin, int i)
        {
            Thumb thumb = new Thumb();

            // Height and width are set only when given; otherwise the thumb keeps its default
            // size.
            if (height != null)
            {
                thumb.Height = Convert.ToDouble(height);
            }
            if (width != null)
            {
                thumb.Width = Convert.ToDouble(width);
            }

            thumb.Margin = margin;
            thumb.Cursor = cursor;
            thumb.DragStarted += new DragStartedEventHandler(this.ResizeThumb_DragStarted);
            thumb.DragDelta += new DragDeltaEventHandler(this.ResizeThumb_DragDelta);
            thumb.DragCompleted += new DragCompletedEventHandler(this.ResizeThumb_DragCompleted);
            // The index in Tag is how ResizeNoRotation tells the start thumb from the end thumb.
            thumb.Tag = i;
            // New thumbs match the current shown state, so thumbs built while the line is shown
            // appear at once.
            if (m_IsShow)
            {
                thumb.Visibility = Visibility.Visible;
            }
            else
            {
                thumb.Visibility = Visibility.Collapsed;
            }
            return thumb;
        }

        /// <summary>
        /// 设置控件可见状态\n
        /// Sets the visible state of controll
        /// </summary>
        /// <param name="state"></param>
        private void SetIsVisible(Visibility state)
        {
            // Applies to every thumb in the list, including any pair added by GetLayer, and
            // records the state in m_IsShow.
            foreach (Thumb thumb in m_Thumb)
            {
                thumb.Visibility = state;
            }

            if (state == Visibility.Collapsed)
            {
                m_IsShow = false;
            }
            else
            {
                m_IsShow = true;
            }
        }

        /// <summary>
        /// Gets the end size relative to the start point, with zoom factor considered
        /// </summary>
        /// <returns></returns>
        private ICSize GetEndSize()
        {
            // Returns the offset from start to end. With CanEdit false both ends are unzoomed: at
            // zoom 2, an m_EndSize of (200, 120) and an m_MoveStartPoint of (40, 20) give a
            // MoveStartPoint of (20, 10) and a result of (100 - 20, 60 - 10) = (80, 50).
            if (!CanEdit)
            {
                return new ICSize(m_EndSize.Width / m_ZoomRatio - MoveStartPoint.X,
                    m_EndSize.Height / m_ZoomRatio - MoveStartPoint.Y);
            }
            // With CanEdit true the end point is not divided by the zoom, though MoveStartPoint
            // still is: the same values give (200 - 20, 120 - 10) = (180, 110).
            return new ICSize(m_EndSize.Width - MoveStartPoint.X, m_EndSize.Height - MoveStartPoint.Y);
        }

        /// <summary>
        /// Sets the end size relative to the start point, with zoom factor considered
        /// </summary>
        /// <param name="dEndSize"></param>
        private void SetEndSize(ICSize dEndSize)
        {
            // Inverse of GetEndSize for CanEdit false: a start of (20, 10), an offset of (80, 50)
            // and zoom 2 store (200, 120). The current start point is read here, so a later change
            // to MoveStartPoint doesn't move the stored end.
            if (!CanEdit)
            {
                m_EndSize.Width = (MoveStartPoint.X + dEndSize.Width) * m_ZoomRatio;
                m_EndSize.Height = (MoveStartPoint.Y + dEndSize.Height) * m_ZoomRatio;
            }
            else
            {
                // With CanEdit true the offset is added to the unzoomed start and stored without
                // scaling.
                m_EndSize.Width = MoveStartPoint.X + dEndSize.Width;
                m_EndSize.Height = MoveStartPoint.Y + dEndSize.Height;
            }
        }

        /// <summary>
        /// 获取线开始点在容器中的位置,已考虑缩放比例\n
        /// Gets the start point of line in container, with zoom factor considered
        /// </summary>
        /// <returns></returns>
        private Point GetMoveStartPoint()
        {
            // Container coordinates divided by the zoom: a stored (40, 20) at zoom 2 reads as (20,
            // 10).
            double _left = m_MoveStartPoint.X / ZoomRatio;
            double _top = m_MoveStartPoint.Y / ZoomRatio;
            return new Point(_left, _top);
        }

        /// <summary>
        /// 设置线开始点在容器中的位置,已考虑缩放比例\n
        /// Sets the start point of line in container, with zoom factor considered
        /// </summary>
        /// <param name="dStartPoint"></param>
        private void SetMoveStartPoint(Point dStartPoint)
        {
            // Stores the point multiplied by the zoom; neither the thumb nor the line moves here.
            m_MoveStartPoint = new Point(
                dStartPoint.X * ZoomRatio,
                dStartPoint.Y * ZoomRatio);
        }

        /// <summary>
        /// 判断是否有效\n
        /// Judge whether valid
        /// </summary>
        /// <param name="dLeft"></param>
        /// <param name="dTop"></param>
        /// <returns></returns>
        private bool IsValid(double dLeft, double dTop)
        {
            // Bounds are exclusive: a point on the left or top edge at 0, or on the right or
            // bottom edge, is rejected, so a valid point lies strictly inside the parent.
            if (dLeft <= 0 || dTop <= 0)
            {
                return false;
            }
            // Needs m_ParentContainer, which only Canvas_Loaded sets, and uses the parent's
            // current rendered size.
            if (dLeft >= this.m_ParentContainer.ActualWidth)
            {
                return false;
            }
            if (dTop >= this.m_ParentContainer.ActualHeight)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 重绘箭头\n
        /// Redraw arrow
        /// </summary>
        private void DrawArrow()
        {
            // Relies on the arrow paths existing, which Canvas_Loaded and GetLayer ensure only
            // when Connecting was true as they ran.
            if (Connecting)
            {
                // Direction from start to end in degrees, between -180 and 180, with y growing
                // downward.
                double angle = Math.Atan2(m_EndSize.Height - m_MoveStartPoint.Y, m_EndSize.Width - m_MoveStartPoint.X) * 180 / Math.PI;
                // Each arrow is drawn as a vertical stroke rising from the end point, so it points
                // at -90 degrees before rotation. Adding 245, and a further 50 for the second
                // stroke, turns the strokes to 155 and 205 degrees past the line direction, which
                // is 25 degrees either side of the way back along the line. Example: a line
                // pointing right gives 0, so the rotations are 245 and 295.
                angle = angle + 245;
                // The wrap keeps the value at or below 360; a whole turn doesn't change the
                // rotation.
                if (angle > 360)
                {
                    angle = angle - 360;
                }

                double angle2 = angle + 50;
                if (angle2 > 360)
                {
                    angle2 = angle2 - 360;
                }

                // Arrow length grows with the parent: 5 percent of its larger unzoomed side,
                // converted to a whole number. A 1000 by 500 parent at zoom 1 gives 50; an 800 by
                // 600 parent at zoom 2 gives max(400, 300) / 1000 * 50 = 20.
                double height = this.m_ParentContainer.ActualHeight / m_ZoomRatio;
                double width = this.m_ParentContainer.ActualWidth / m_ZoomRatio;

                double bigger = width > height ? width : height;
                bigger = bigger / 1000;

                int len = Convert.ToInt32(50 * bigger);

                // The length is scaled back by the zoom, so in the zoom 2 example each stroke runs
                // 40 units, from 40 above the end point down to it.
                m_LineArrow1Figure.StartPoint = new Point(m_EndSize.Width, (m_EndSize.Height - len * m_ZoomRatio));
                m_LineArrow2Figure.StartPoint = new Point(m_EndSize.Width, (m_EndSize.Height - len * m_ZoomRatio));
                m_LineArrow1Segment.Point = new Point(m_EndSize.Width, m_EndSize.Height);
                m_LineArrow2Segment.Point = new Point(m_EndSize.Width, m_EndSize.Height);
                // Rotating about the end point keeps each stroke's tip on the line's end while
                // turning it; each arrow gets its own transform.
                CompositeTransform transform = new CompositeTransform();
                transform.Rotation = angle;
                transform.CenterX = m_EndSize.Width;
                transform.CenterY = m_EndSize.Height;
                m_LineArrow1.RenderTransform = transform;

                transform = new CompositeTransform();
                transform.Rotation = angle2;
                transform.CenterX = m_EndSize.Width;
                transform.CenterY = m_EndSize.Height;
                m_LineArrow2.RenderTransform = transform;
            }
        }

        /// <summary>
        /// 为编辑而放大或缩小后,改变\n
        /// Change thumb for edit after zooming
        /// </summary>
        internal void ChangeThumb()
        {
            // Puts the first two thumbs and the line ends back on the stored container points. Use
            // it after setting MoveStartPoint or EndSize, since those setters only store values.
            if (m_Thumb != null && m_Thumb.Count > 0)
            {
                Canvas.SetLeft(m_Thumb[0], m_MoveStartPoint.X);
                Canvas.SetTop(m_Thumb[0], m_MoveStartPoint.Y);
                if (m_LineFigure != null)
                {
                    m_LineFigure.StartPoint = new Point(m_MoveStartPoint.X, m_MoveStartPoint.Y);
                }
                Canvas.SetLeft(m_Thumb[1], m_EndSize.Width);
                Canvas.SetTop(m_Thumb[1], m_EndSize.Height);
                if (m_LineSegment != null)
                {
                    m_LineSegment.Point = new Point(m_EndSize.Width, m_EndSize.Height);
                }
                DrawArrow();
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            // Unsubscribes before disposing the helper and clears the field, so a second Dispose
            // skips this step.
            if (dc != null)
            {
                dc.DoubleClicked -= new DoubleClickHelper.DoubleClickedEventHandler(PopupEdit);
                dc.Dispose();
                dc = null;
            }
            // Removes the parent's mouse handlers and then the press and release handlers of the
            // line and arrows. The thumbs, their drag handlers and this control's own event
            // subscribers are left as they are.
            if (m_ParentContainer != null)
            {
                m_ParentContainer.MouseMove -= new MouseEventHandler(m_ParentContainer_MouseMove);
                m_ParentContainer.MouseLeftButtonUp -= new MouseButtonEventHandler(m_ParentContainer_MouseLeftButtonUp);
            }
            // m_Line is the path currently held here, which after GetLayer is the layer's copy
            // rather than the path built on load.
            if (m_Line != null)
            {
                m_Line.MouseLeftButtonDown -= new MouseButtonEventHandler(m_Line_MouseLeftButtonDown);
                m_Line.MouseLeftButtonUp -= new MouseButtonEventHandler(m_Line_MouseLeftButtonUp);
            }
            if (m_LineArrow1 != null)
            {
                m_LineArrow1.MouseLeftButtonDown -= new MouseButtonEventHandler(m_Line_MouseLeftButtonDown);
                m_LineArrow1.MouseLeftButtonUp -= new MouseButtonEventHandler(m_Line_MouseLeftButtonUp);
            }
            if (m_LineArrow2 != null)
            {
                m_LineArrow2.MouseLeftButtonDown -= new MouseButtonEventHandler(m_Line_MouseLeftButtonDown);
                m_LineArrow2.MouseLeftButtonUp -= new MouseButtonEventHandler(m_Line_MouseLeftButtonUp);
            }
        }
        #endregion
        #region 事件委托定义
        /// <summary>
        /// 单击事件\n
        /// Mouse down event
        /// </summary>
        /// <param name="sender">
        /// Event source
        /// </param>
        internal delegate void MouseDownEventHandler(LineContainer sender);

        /// <summary>
        /// 弹出编辑事件\n
        /// Popup edit event
        /// </summary>
        /// <param name="sender">
        /// Event source
        /// </param>
        internal delegate void PopupEditEventHandler(LineContainer sender);

        /// <summary>
        /// 沿线拖动产生改变事件\n
        /// Dragging or resizing event
        /// </summary>
        /// <param name="sender">
        /// Event source
        /// </param>
        /// <param name="endSize">
        /// EndSize
        /// </param>
        /// <param name="moveStart">
        /// Move start point
        /// </param>
        internal delegate void DragingChangedEventHandler(LineContainer sender, ICSize endSize, Point moveStart);

        /// <summary>
        /// 弹出菜单事件\n
        /// Popup menu event
        /// </summary>
        /// <param name="sender">
        /// Event source
        /// </param>
        internal delegate void PopupMenuEventHandler(LineContainer sender);
        #endregion

    }
}
