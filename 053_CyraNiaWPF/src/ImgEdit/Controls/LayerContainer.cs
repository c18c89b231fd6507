/*
 * Lets the user move and resize a rectangular layer on a Canvas. A Thumb (layerThumb) is dragged
 * to move the layer, and eight handle Thumbs, built when the hosting Grid loads, are dragged to
 * resize it; every change is checked against the parent Canvas bounds. The box can be turned by 0,
 * 90, 180 or 270 degrees with a RotateTransform, so each move and resize path maps the drag delta
 * and the edges onto the rotated axes, and the fields size and position stay in canvas units.
 * LayerSize and Position convert through Scale, and their setters only store values that Refresh
 * later pushes onto the thumb. Drags update the thumb directly and report through LayoutChanged,
 * Clicked, DoubleClicked and MoveCompleted.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImgEdit.Controls
{
	internal sealed partial class LayerContainer : UserControl
	{
		/// <summary>
		/// Key of the Style looked up in this control's Resources for layerThumb; a missing or
		/// non-Style entry leaves the thumb's Style null.
		/// </summary>
		private const string ThumbStyleKey = "LayerThumbStyle";

		/// <summary>
		/// Shared by every LayerContainer: each unlocked drag start raises it by one and gives the
		/// result to that thumb as its ZIndex, so the most recently dragged layer draws above the
		/// others.
		/// </summary>
		internal static int LastZIndex;

		/// <summary>
		/// The Grid that raised Loaded; BuildLayout adds the border and the handles to it, and its
		/// mouse input raises Clicked and DoubleClicked.
		/// </summary>
		private Grid grParent;
		private Border brdContainer;
		/// <summary>
		/// Taken from layerThumb.Parent at load; CanMoveHorizontally and CanMoveVertically use its
		/// ActualWidth and ActualHeight as the bounds.
		/// </summary>
		private Canvas parentCanvas;
		/// <summary>
		/// True while the resize handles are shown; read by IsSelected and by CreateResizeThumb for
		/// a new handle's first visibility.
		/// </summary>
		private bool handlesVisible;
		private RotationAngle rotation;
		private bool ignoreScale;
		/// <summary>
		/// True between a resize handle's DragStarted and DragCompleted; OnThumbDragDelta ignores
		/// moves while it is set.
		/// </summary>
		private bool isResizing;
		private bool isLocked;
		private Thumb layerThumb = new Thumb();
		private Grid contentGrid = new Grid();
		/// <summary>
		/// Filled by BuildLayout in order: top and bottom edges, left and right edges, then
		/// top-left, top-right, bottom-left and bottom-right corners.
		/// </summary>
		private List<Thumb> resizeThumbs = new List<Thumb>();
		private bool canResize = true;
		private double scale = 1d;
		private string toolTipText = string.Empty;
		private double borderWidth = 1d;
		private SolidColorBrush borderBrush = new SolidColorBrush(Colors.Black);
		private SolidColorBrush backgroundBrush = new SolidColorBrush(Colors.White);
		/// <summary>
		/// Layer width and height in canvas units, before rotation swaps them; LayerSize converts
		/// to and from layer units.
		/// </summary>
		private Size size = new Size(0d, 0d);
		/// <summary>
		/// Top-left of the box as it appears on the canvas, in canvas units; at 90 and 270 degrees
		/// it differs from the unrotated thumb's Canvas.Top by renderOffset.Y.
		/// </summary>
		private Point position = new Point(0d, 0d);
		/// <summary>
		/// Added to position to get the thumb's Canvas.Left and Canvas.Top; UpdateRotation sets its
		/// Y for each angle.
		/// </summary>
		private Point renderOffset = new Point(0d, 0d);
		/// <summary>
		/// Width and Height given to the unrotated thumb, computed by UpdateRotation from size.
		/// </summary>
		private Size thumbSize = new Size(0d, 0d);

		/// <summary>
		/// The size and position passed are the scale-converted LayerSize and Position values.
		/// </summary>
		internal delegate void LayoutChangedEventHandler(LayerContainer container, Size size, Point position);
		internal delegate void DoubleClickedEventHandler(LayerContainer container);
		internal delegate void MoveCompletedEventHandler(LayerContainer container);
		internal delegate void ClickedEventHandler(LayerContainer container);

		internal event ClickedEventHandler Clicked;
		internal event LayoutChangedEventHandler LayoutChanged;
		internal event DoubleClickedEventHandler DoubleClicked;
		internal event MoveCompletedEventHandler MoveCompleted;

		/// <summary>
		/// MinWidth and MinHeight of 10 are the lower limits that the resize clamps subtract from
		/// the actual size.
		/// </summary>
		internal LayerContainer() {
			InitializeComponent();
			layerThumb.DragDelta += new DragDeltaEventHandler(OnThumbDragDelta);
			layerThumb.DragStarted += new DragStartedEventHandler(OnThumbDragStarted);
			layerThumb.DragCompleted += new DragCompletedEventHandler(OnThumbDragCompleted);
			layerThumb.Style = this.Resources[ThumbStyleKey] as Style;
			layerThumb.Cursor = Cursors.SizeAll;
			layerThumb.MinHeight = 10d;
			layerThumb.MinWidth = 10d;
		}

		internal Thumb LayerThumb {
			get { return layerThumb; }
		}

		public Grid ContentGrid {
			get { return contentGrid; }
		}

		internal bool IgnoreScale {
			get { return ignoreScale; }
			set { ignoreScale = value; }
		}

		/// <summary>
		/// Example: with Scale 2 and IgnoreScale false, setting 100x50 stores 200x100 and reading
		/// returns 100x50; with IgnoreScale true both directions pass the value through unchanged.
		/// The current Scale is applied at each get or set, so changing Scale later changes what is
		/// read back without touching the stored size.
		/// </summary>
		internal Size LayerSize {
			get {
				if (IgnoreScale) {
					return new Size(size.Width, size.Height);
				}
				return new Size(size.Width / scale, size.Height / scale);
			}
			set {
				if (IgnoreScale) {
					size.Width = value.Width;
					size.Height = value.Height;
					return;
				}
				size.Width = value.Width * scale;
				size.Height = value.Height * scale;
			}
		}

		/// <summary>
		/// Unlike LayerSize this always converts through Scale, whatever IgnoreScale is. Example:
		/// Scale 0.5 and a stored position of (40, 20) reads as (80, 40).
		/// </summary>
		internal Point Position {
			get { return new Point(position.X / scale, position.Y / scale); }
			set { position = new Point(value.X * scale, value.Y * scale); }
		}

		internal double Scale {
			get { return scale; }
			set { scale = value; }
		}

		/// <summary>
		/// Before BuildLayout runs the handle list is empty, so setting this only records the flag,
		/// which CreateResizeThumb then applies to each new handle.
		/// </summary>
		internal bool IsSelected {
			get { return handlesVisible; }
			set {
				if (value) {
					SetHandlesVisibility(Visibility.Visible);
					return;
				}
				SetHandlesVisibility(Visibility.Collapsed);
			}
		}

		/// <summary>
		/// This setter and the two brush setters only store the value; BuildLayout copies them onto
		/// the border, with the width multiplied by Scale, when the grid loads.
		/// </summary>
		internal double BorderWidth {
			get { return borderWidth; }
			set { borderWidth = value; }
		}

		internal SolidColorBrush BorderColor {
			get { return borderBrush; }
			set { borderBrush = value; }
		}

		internal SolidColorBrush BackgroundColor {
			get { return backgroundBrush; }
			set { backgroundBrush = value; }
		}

		internal bool CanResize {
			get { return canResize; }
			set { canResize = value; }
		}

		/// <summary>
		/// Angle360 is stored as Angle0. The move and resize switches handle only 0, 90, 180 and
		/// 270, so any other stored value makes a drag do nothing.
		/// </summary>
		internal RotationAngle Rotation {
			get { return rotation; }
			set {
				if (value == RotationAngle.Angle360) {
					rotation = RotationAngle.Angle0;
					return;
				}
				rotation = value;
			}
		}

		internal bool IsLocked {
			get { return isLocked; }
			set { isLocked = value; }
		}

		/// <summary>
		/// Null or empty removes the thumb's tooltip; otherwise a new ToolTip holding a TextBlock
		/// is built on each set, flowing right to left when the current thread's culture writes
		/// that way.
		/// </summary>
		internal string ToolTipText {
			get { return toolTipText; }
			set {
				toolTipText = value;
				if (string.IsNullOrEmpty(toolTipText)) {
					layerThumb.ToolTip = null;
					return;
				}
				ToolTip toolTip = new ToolTip();
				TextBlock textBlock = new TextBlock();
				if (Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft) {
					textBlock.FlowDirection = FlowDirection.RightToLeft;
				}
				textBlock.Text = toolTipText;
				toolTip.Content = textBlock;
				layerThumb.ToolTip = toolTip;
			}
		}

		/// <summary>
		/// Expects the sender to be a Grid and layerThumb to already sit in a Canvas; the cast
		/// throws if its parent is another kind of element. The grid gets its mouse handlers here,
		/// and BuildLayout then places the border, the handles and the thumb.
		/// </summary>
		private void LayererContainer_Loaded(object sender, RoutedEventArgs e) {
			grParent = sender as Grid;
			new DoubleClickHelper(grParent).DoubleClicked += new DoubleClickHelper.DoubleClickedEventHandler(OnParentDoubleClicked);
			grParent.MouseLeftButtonDown += new MouseButtonEventHandler(OnParentMouseLeftButtonDown);
			if (layerThumb.Parent != null) {
				parentCanvas = (Canvas)layerThumb.Parent;
			}
			BuildLayout(grParent);
		}

		private void OnParentDoubleClicked(FrameworkElement element) {
			if (DoubleClicked != null) {
				DoubleClicked(this);
			}
		}

		private void OnParentMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			if (Clicked != null) {
				Clicked(this);
			}
		}

		/// <summary>
		/// A locked layer ignores the drag start; otherwise the handles are shown, the layer is
		/// raised via LastZIndex, and the current layout is reported.
		/// </summary>
		private void OnThumbDragStarted(object sender, DragStartedEventArgs e) {
			if (!IsLocked) {
				SetHandlesVisibility(Visibility.Visible);
				LastZIndex++;
				Panel.SetZIndex(layerThumb, LastZIndex);
				if (LayoutChanged != null) {
					LayoutChanged(this, LayerSize, Position);
				}
			}
		}

		/// <summary>
		/// Moves are skipped during a resize handle drag or while locked. Each angle has its own
		/// method because the delta is taken along the rotated thumb's own axes.
		/// </summary>
		private void OnThumbDragDelta(object sender, DragDeltaEventArgs e) {
			if (isResizing || IsLocked) {
				return;
			}
			switch (Rotation) {
			case RotationAngle.Angle0:
				MoveUnrotated(sender, e);
				break;
			case RotationAngle.Angle90:
				MoveRotated90(sender, e);
				break;
			case RotationAngle.Angle180:
				MoveRotated180(sender, e);
				break;
			case RotationAngle.Angle270:
				MoveRotated270(sender, e);
				break;
			}
		}

		/// <summary>
		/// Raised at the end of every layer drag, locked or not.
		/// </summary>
		private void OnThumbDragCompleted(object sender, DragCompletedEventArgs e) {
			if (MoveCompleted != null) {
				MoveCompleted(this);
			}
		}

		/// <summary>
		/// Each axis is checked and applied on its own, so reaching a side bound still lets the box
		/// slide along the other axis. Example: canvas 500 wide, thumb 100 wide at left 395, drag
		/// +10 gives 405 + 100 = 505, which is not below 500, so X stays while Y may still change.
		/// </summary>
		private void MoveUnrotated(object sender, DragDeltaEventArgs e) {
			bool moved = false;
			if (CanMoveHorizontally(Canvas.GetLeft(layerThumb) + e.HorizontalChange, layerThumb.ActualWidth)) {
				moved = true;
				position.X = Canvas.GetLeft(layerThumb) + e.HorizontalChange;
				Canvas.SetLeft(layerThumb, position.X);
			}
			if (CanMoveVertically(Canvas.GetTop(layerThumb) + e.VerticalChange, layerThumb.ActualHeight)) {
				moved = true;
				position.Y = Canvas.GetTop(layerThumb) + e.VerticalChange;
				Canvas.SetTop(layerThumb, position.Y);
			}
			if (moved && LayoutChanged != null) {
				LayoutChanged(this, LayerSize, Position);
			}
		}

		/// <summary>
		/// Turned 90 degrees about its bottom-left corner, the thumb appears with its left at
		/// Canvas.Left and its top at Canvas.Top + ActualHeight, ActualHeight wide and ActualWidth
		/// tall. Screen x therefore moves by -VerticalChange and screen y by +HorizontalChange.
		/// position.Y keeps the visual top, and Canvas.Top is set back to that value minus the
		/// height.
		/// </summary>
		private void MoveRotated90(object sender, DragDeltaEventArgs e) {
			bool moved = false;
			if (CanMoveHorizontally(Canvas.GetLeft(layerThumb) - e.VerticalChange, layerThumb.ActualHeight)) {
				moved = true;
				position.X = Canvas.GetLeft(layerThumb) - e.VerticalChange;
				Canvas.SetLeft(layerThumb, position.X);
			}
			if (CanMoveVertically(Canvas.GetTop(layerThumb) + layerThumb.ActualHeight + e.HorizontalChange, layerThumb.ActualWidth)) {
				moved = true;
				position.Y = Canvas.GetTop(layerThumb) + layerThumb.ActualHeight + e.HorizontalChange;
				Canvas.SetTop(layerThumb, position.Y - layerThumb.ActualHeight);
			}
			if (moved && LayoutChanged != null) {
				LayoutChanged(this, LayerSize, Position);
			}
		}

		/// <summary>
		/// Turned 270 degrees about its top-left corner, the thumb appears with its left at
		/// Canvas.Left and its top at Canvas.Top - ActualWidth, ActualHeight wide and ActualWidth
		/// tall. Screen x moves by +VerticalChange and screen y by -HorizontalChange; position.Y
		/// keeps the visual top, and Canvas.Top is that value plus the width.
		/// </summary>
		private void MoveRotated270(object sender, DragDeltaEventArgs e) {
			bool moved = false;
			if (CanMoveHorizontally(Canvas.GetLeft(layerThumb) + e.VerticalChange, layerThumb.ActualHeight)) {
				moved = true;
				position.X = Canvas.GetLeft(layerThumb) + e.VerticalChange;
				Canvas.SetLeft(layerThumb, position.X);
			}
			if (CanMoveVertically(Canvas.GetTop(layerThumb) - layerThumb.ActualWidth - e.HorizontalChange, layerThumb.ActualWidth)) {
				moved = true;
				position.Y = Canvas.GetTop(layerThumb) - layerThumb.ActualWidth - e.HorizontalChange;
				Canvas.SetTop(layerThumb, position.Y + layerThumb.ActualWidth);
			}
			if (moved && LayoutChanged != null) {
				LayoutChanged(this, LayerSize, Position);
			}
		}

		/// <summary>
		/// Turned about its centre, the thumb covers the same canvas area as when unrotated, but
		/// its axes point the other way, so both deltas are subtracted.
		/// </summary>
		private void MoveRotated180(object sender, DragDeltaEventArgs e) {
			bool moved = false;
			if (CanMoveHorizontally(Canvas.GetLeft(layerThumb) - e.HorizontalChange, layerThumb.ActualWidth)) {
				moved = true;
				position.X = Canvas.GetLeft(layerThumb) - e.HorizontalChange;
				Canvas.SetLeft(layerThumb, position.X);
			}
			if (CanMoveVertically(Canvas.GetTop(layerThumb) - e.VerticalChange, layerThumb.ActualHeight)) {
				moved = true;
				position.Y = Canvas.GetTop(layerThumb) - e.VerticalChange;
				Canvas.SetTop(layerThumb, position.Y);
			}
			if (moved && LayoutChanged != null) {
				LayoutChanged(this, LayerSize, Position);
			}
		}

		/// <summary>
		/// Paired with OnResizeDragCompleted to keep layer moves out of a resize.
		/// </summary>
		private void OnResizeDragStarted(object sender, DragStartedEventArgs e) {
			isResizing = true;
		}

		/// <summary>
		/// Resizing is gated by CanResize alone; the handle that raised the event is passed on, and
		/// its alignment picks which edges move.
		/// </summary>
		private void OnResizeDragDelta(object sender, DragDeltaEventArgs e) {
			if (!CanResize) {
				return;
			}
			switch (Rotation) {
			case RotationAngle.Angle0:
				ResizeUnrotated(sender, e);
				break;
			case RotationAngle.Angle90:
				ResizeRotated90(sender, e);
				break;
			case RotationAngle.Angle180:
				ResizeRotated180(sender, e);
				break;
			case RotationAngle.Angle270:
				ResizeRotated270(sender, e);
				break;
			}
		}

		private void OnResizeDragCompleted(object sender, DragCompletedEventArgs e) {
			isResizing = false;
		}

		/// <summary>
		/// A handle's VerticalAlignment picks the top or bottom edge and its HorizontalAlignment
		/// the left or right edge. Edge handles have Stretch on the other axis, which matches no
		/// case, so they change one dimension while corner handles change two. Each amount is
		/// capped at ActualHeight - MinHeight. Example: height 50 and a top drag of +60 gives
		/// min(60, 40) = 40, so the top moves down 40 and the height becomes 10.
		/// </summary>
		private void ResizeUnrotated(object sender, DragDeltaEventArgs e) {
			Thumb handle = sender as Thumb;
			bool changed = false;
			double vertical;
			double horizontal;
			switch (handle.VerticalAlignment) {
			case VerticalAlignment.Top:
				vertical = Math.Min(e.VerticalChange, layerThumb.ActualHeight - layerThumb.MinHeight);
				if (vertical < layerThumb.Height && CanMoveVertically(position.Y + vertical, layerThumb.Height)) {
					changed = true;
					Canvas.SetTop(layerThumb, Canvas.GetTop(layerThumb) + vertical);
					layerThumb.Height -= vertical;
					position.Y += vertical;
					size.Height = layerThumb.Height;
				}
				break;
			case VerticalAlignment.Bottom:
				// Negated so that dragging down gives a negative value, which grows the height
				// when subtracted. Example: height 50 dragged down 5 gives -5 and height 55,
				// accepted only if position.Y + 55 stays inside the canvas.
				vertical = Math.Min(-e.VerticalChange, layerThumb.ActualHeight - layerThumb.MinHeight);
				if (vertical < layerThumb.Height && CanMoveVertically(position.Y, layerThumb.Height - vertical)) {
					changed = true;
					layerThumb.Height -= vertical;
					size.Height = layerThumb.Height;
				}
				break;
			}
			switch (handle.HorizontalAlignment) {
			case HorizontalAlignment.Left:
				// The left edge moves by this amount and the width shrinks by the same, so the
				// right edge stays put; position.X and size.Width follow.
				horizontal = Math.Min(e.HorizontalChange, layerThumb.ActualWidth - layerThumb.MinWidth);
				if (horizontal < layerThumb.Width && CanMoveHorizontally(position.X + horizontal, layerThumb.Width)) {
					changed = true;
					Canvas.SetLeft(layerThumb, Canvas.GetLeft(layerThumb) + horizontal);
					layerThumb.Width -= horizontal;
					position.X += horizontal;
					size.Width = layerThumb.Width;
				}
				break;
			case HorizontalAlignment.Right:
				horizontal = Math.Min(-e.HorizontalChange, layerThumb.ActualWidth - layerThumb.MinWidth);
				if (horizontal < layerThumb.Width && CanMoveHorizontally(position.X, layerThumb.Width - horizontal)) {
					changed = true;
					layerThumb.Width -= horizontal;
					size.Width = layerThumb.Width;
				}
				break;
			}
			if (changed && LayoutChanged != null) {
				LayoutChanged(this, LayerSize, Position);
			}
		}

		/// <summary>
		/// At 90 degrees the unrotated thumb's height is the visual width, so height changes go to
		/// size.Width and width changes to size.Height. The Top handle lies on the visual right
		/// edge, Bottom on the visual left, Left on the visual top and Right on the visual bottom.
		/// </summary>
		private void ResizeRotated90(object sender, DragDeltaEventArgs e) {
			Thumb handle = sender as Thumb;
			bool changed = false;
			double vertical;
			double horizontal;
			switch (handle.VerticalAlignment) {
			case VerticalAlignment.Top:
				vertical = Math.Min(e.VerticalChange, layerThumb.ActualHeight - layerThumb.MinHeight);
				if (vertical < layerThumb.Height && CanMoveHorizontally(Canvas.GetLeft(layerThumb), layerThumb.ActualHeight - vertical)) {
					changed = true;
					// Raising Canvas.Top by the amount the height drops keeps Top + Height, the
					// rotation origin, fixed, so the visual left stays and only the right edge
					// moves.
					Canvas.SetTop(layerThumb, Canvas.GetTop(layerThumb) + vertical);
					layerThumb.Height -= vertical;
					size.Width = layerThumb.Height;
				}
				break;
			case VerticalAlignment.Bottom:
				vertical = Math.Min(e.VerticalChange * -1d, layerThumb.ActualHeight - layerThumb.MinHeight);
				if (vertical < layerThumb.Height && CanMoveHorizontally(Canvas.GetLeft(layerThumb) + vertical, layerThumb.ActualHeight)) {
					changed = true;
					// Canvas.Top moves with the height so the origin's y stays fixed, while
					// Canvas.Left and position.X move so the visual left edge follows the drag and
					// the right edge stays.
					Canvas.SetTop(layerThumb, Canvas.GetTop(layerThumb) + vertical);
					Canvas.SetLeft(layerThumb, Canvas.GetLeft(layerThumb) + vertical);
					layerThumb.Height -= vertical;
					position.X += vertical;
					size.Width = layerThumb.Height;
				}
				break;
			}
			switch (handle.HorizontalAlignment) {
			case HorizontalAlignment.Left:
				horizontal = Math.Min(e.HorizontalChange, layerThumb.ActualWidth - layerThumb.MinWidth);
				if (horizontal < layerThumb.Height && CanMoveVertically(position.Y + horizontal, layerThumb.Height)) {
					changed = true;
					// Moving Canvas.Top shifts the rotation origin and so the visual top; the
					// width drops by the same amount, so the visual bottom stays.
					Canvas.SetTop(layerThumb, Canvas.GetTop(layerThumb) + horizontal);
					layerThumb.Width -= horizontal;
					position.Y += horizontal;
					size.Height = layerThumb.Width;
				}
				break;
			case HorizontalAlignment.Right:
				horizontal = Math.Min(e.HorizontalChange, layerThumb.ActualWidth - layerThumb.MinWidth);
				if (layerThumb.Width + horizontal > layerThumb.MinWidth && CanMoveVertically(position.Y, layerThumb.Width + horizontal)) {
					changed = true;
					layerThumb.Width += horizontal;
					size.Height = layerThumb.Width;
				}
				break;
			}
			if (changed && LayoutChanged != null) {
				LayoutChanged(this, LayerSize, Position);
			}
		}

		/// <summary>
		/// At 270 degrees the Top handle lies on the visual left edge, Bottom on the visual right,
		/// Left on the visual bottom and Right on the visual top; as at 90 degrees, height maps to
		/// size.Width and width to size.Height.
		/// </summary>
		private void ResizeRotated270(object sender, DragDeltaEventArgs e) {
			Thumb handle = sender as Thumb;
			bool changed = false;
			double vertical;
			double horizontal;
			switch (handle.VerticalAlignment) {
			case VerticalAlignment.Top:
				vertical = Math.Min(e.VerticalChange, layerThumb.ActualHeight - layerThumb.MinHeight);
				if (vertical < layerThumb.Height && CanMoveHorizontally(Canvas.GetLeft(layerThumb) + vertical, layerThumb.ActualHeight)) {
					changed = true;
					Canvas.SetLeft(layerThumb, Canvas.GetLeft(layerThumb) + vertical);
					layerThumb.Height -= vertical;
					position.X += vertical;
					size.Width = layerThumb.Height;
				}
				break;
			case VerticalAlignment.Bottom:
				vertical = Math.Min(e.VerticalChange, layerThumb.ActualHeight - layerThumb.MinHeight);
				if (vertical < layerThumb.Height && CanMoveHorizontally(Canvas.GetLeft(layerThumb), layerThumb.ActualHeight + vertical)) {
					changed = true;
					layerThumb.Height += vertical;
					size.Width = layerThumb.Height;
				}
				break;
			}
			switch (handle.HorizontalAlignment) {
			case HorizontalAlignment.Left:
				horizontal = Math.Min(e.HorizontalChange, layerThumb.ActualWidth - layerThumb.MinWidth);
				if (layerThumb.Width + horizontal > layerThumb.MinWidth && CanMoveVertically(position.Y, layerThumb.Width - horizontal)) {
					changed = true;
					// Canvas.Top is the visual bottom at this angle; raising it while the width
					// drops by the same amount keeps the visual top, Canvas.Top - Width, fixed.
					Canvas.SetTop(layerThumb, Canvas.GetTop(layerThumb) - horizontal);
					layerThumb.Width -= horizontal;
					size.Height = layerThumb.Width;
				}
				break;
			case HorizontalAlignment.Right:
				horizontal = Math.Min(e.HorizontalChange, layerThumb.ActualWidth - layerThumb.MinWidth);
				if (horizontal < layerThumb.Height && CanMoveVertically(position.Y - horizontal, layerThumb.Height)) {
					changed = true;
					// Canvas.Top, the visual bottom, stays, so growing the width moves the visual
					// top up, and position.Y follows it.
					layerThumb.Width += horizontal;
					position.Y -= horizontal;
					size.Height = layerThumb.Width;
				}
				break;
			}
			if (changed && LayoutChanged != null) {
				LayoutChanged(this, LayerSize, Position);
			}
		}

		/// <summary>
		/// At 180 degrees the box covers its unrotated area, but the Top handle lies on the visual
		/// bottom edge and the Left handle on the visual right, so each handle edits the side
		/// opposite to the one its alignment names.
		/// </summary>
		private void ResizeRotated180(object sender, DragDeltaEventArgs e) {
			Thumb handle = sender as Thumb;
			bool changed = false;
			double vertical;
			double horizontal;
			switch (handle.VerticalAlignment) {
			case VerticalAlignment.Top:
				// The two negations cancel, so this is VerticalChange itself; a positive change
				// shrinks the height from the bottom while Canvas.Top stays.
				vertical = Math.Min(-e.VerticalChange * -1d, layerThumb.ActualHeight - layerThumb.MinHeight);
				if (vertical < layerThumb.Height && CanMoveVertically(position.Y, layerThumb.Height - vertical)) {
					changed = true;
					layerThumb.Height -= vertical;
					size.Height = layerThumb.Height;
				}
				break;
			case VerticalAlignment.Bottom:
				vertical = Math.Min(e.VerticalChange * -1d, layerThumb.ActualHeight - layerThumb.MinHeight);
				if (vertical < layerThumb.Height && CanMoveVertically(position.Y + vertical, layerThumb.Height)) {
					changed = true;
					Canvas.SetTop(layerThumb, Canvas.GetTop(layerThumb) + vertical);
					layerThumb.Height -= vertical;
					position.Y += vertical;
					size.Height = layerThumb.Height;
				}
				break;
			}
			switch (handle.HorizontalAlignment) {
			case HorizontalAlignment.Left:
				horizontal = Math.Min(-e.HorizontalChange * -1d, layerThumb.ActualWidth - layerThumb.MinWidth);
				if (horizontal < layerThumb.Width && CanMoveHorizontally(position.X, layerThumb.Width - horizontal)) {
					changed = true;
					layerThumb.Width -= horizontal;
					size.Width = layerThumb.Width;
				}
				break;
			case HorizontalAlignment.Right:
				horizontal = Math.Min(e.HorizontalChange * -1d, layerThumb.ActualWidth - layerThumb.MinWidth);
				if (horizontal < layerThumb.Width && CanMoveHorizontally(position.X + horizontal, layerThumb.Width)) {
					changed = true;
					Canvas.SetLeft(layerThumb, Canvas.GetLeft(layerThumb) + horizontal);
					layerThumb.Width -= horizontal;
					position.X += horizontal;
					size.Width = layerThumb.Width;
				}
				break;
			}
			if (changed && LayoutChanged != null) {
				LayoutChanged(this, LayerSize, Position);
			}
		}

		/// <summary>
		/// Border thickness and the content margin are multiplied by Scale. UpdateRotation runs
		/// first because the edge cursors depend on the angle, and the final placement uses the
		/// thumbSize and renderOffset it computes.
		/// </summary>
		private void BuildLayout(Grid grid) {
			brdContainer = new Border();
			brdContainer.Background = backgroundBrush;
			brdContainer.BorderBrush = borderBrush;
			brdContainer.BorderThickness = new Thickness(borderWidth * scale);
			contentGrid.Margin = new Thickness(1d * scale);
			brdContainer.Child = contentGrid;
			grid.Children.Add(brdContainer);
			UpdateRotation();
			Cursor cursor;
			// At 90 and 270 degrees the top and bottom handles lie on the visual left and right,
			// so they get the east-west cursor.
			if (rotation == RotationAngle.Angle0 || rotation == RotationAngle.Angle180) {
				cursor = Cursors.SizeNS;
			} else if (rotation == RotationAngle.Angle270 || rotation == RotationAngle.Angle90) {
				cursor = Cursors.SizeWE;
			} else {
				cursor = Cursors.Arrow;
			}
			// Edge handles are 3 units thick and stretch along their edge; the -4 margin pushes
			// them past the grid edge, and the 12x12 corner handles sit 7 units out.
			resizeThumbs.Add(CreateResizeThumb(3d, null, cursor, new Thickness(0d, -4d, 0d, 0d), VerticalAlignment.Top, HorizontalAlignment.Stretch));
			grid.Children.Add(resizeThumbs[0]);
			resizeThumbs.Add(CreateResizeThumb(3d, null, cursor, new Thickness(0d, 0d, 0d, -4d), VerticalAlignment.Bottom, HorizontalAlignment.Stretch));
			grid.Children.Add(resizeThumbs[1]);
			if (rotation == RotationAngle.Angle0 || rotation == RotationAngle.Angle180) {
				cursor = Cursors.SizeWE;
			} else if (rotation == RotationAngle.Angle270 || rotation == RotationAngle.Angle90) {
				cursor = Cursors.SizeNS;
			} else {
				cursor = Cursors.Arrow;
			}
			resizeThumbs.Add(CreateResizeThumb(null, 3d, cursor, new Thickness(-4d, 0d, 0d, 0d), VerticalAlignment.Stretch, HorizontalAlignment.Left));
			grid.Children.Add(resizeThumbs[2]);
			resizeThumbs.Add(CreateResizeThumb(null, 3d, cursor, new Thickness(0d, 0d, -4d, 0d), VerticalAlignment.Stretch, HorizontalAlignment.Right));
			grid.Children.Add(resizeThumbs[3]);
			resizeThumbs.Add(CreateResizeThumb(12d, 12d, Cursors.Arrow, new Thickness(-7d, -7d, 0d, 0d), VerticalAlignment.Top, HorizontalAlignment.Left));
			grid.Children.Add(resizeThumbs[4]);
			resizeThumbs.Add(CreateResizeThumb(12d, 12d, Cursors.Arrow, new Thickness(0d, -7d, -7d, 0d), VerticalAlignment.Top, HorizontalAlignment.Right));
			grid.Children.Add(resizeThumbs[5]);
			resizeThumbs.Add(CreateResizeThumb(12d, 12d, Cursors.Arrow, new Thickness(-7d, 0d, 0d, -7d), VerticalAlignment.Bottom, HorizontalAlignment.Left));
			grid.Children.Add(resizeThumbs[6]);
			resizeThumbs.Add(CreateResizeThumb(12d, 12d, Cursors.Arrow, new Thickness(0d, 0d, -7d, -7d), VerticalAlignment.Bottom, HorizontalAlignment.Right));
			grid.Children.Add(resizeThumbs[7]);
			// Same placement as Refresh, run once the handles exist.
			Canvas.SetLeft(layerThumb, position.X + renderOffset.X);
			Canvas.SetTop(layerThumb, position.Y + renderOffset.Y);
			layerThumb.Width = thumbSize.Width;
			layerThumb.Height = thumbSize.Height;
		}

		/// <summary>
		/// A null height or width leaves that dimension unset, so a Stretch alignment fills it. The
		/// handle starts visible only if the layer is already selected.
		/// </summary>
		private Thumb CreateResizeThumb(double? height, double? width, Cursor cursor, Thickness margin, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment) {
			Thumb handle = new Thumb();
			if (height.HasValue) {
				handle.Height = height.Value;
			}
			if (width.HasValue) {
				handle.Width = width.Value;
			}
			handle.Margin = margin;
			handle.VerticalAlignment = verticalAlignment;
			handle.HorizontalAlignment = horizontalAlignment;
			handle.Cursor = cursor;
			handle.DragStarted += new DragStartedEventHandler(OnResizeDragStarted);
			handle.DragDelta += new DragDeltaEventHandler(OnResizeDragDelta);
			handle.DragCompleted += new DragCompletedEventHandler(OnResizeDragCompleted);
			if (handlesVisible) {
				handle.Visibility = Visibility.Visible;
			} else {
				handle.Visibility = Visibility.Collapsed;
			}
			return handle;
		}

		/// <summary>
		/// Works out the thumb's unrotated size and render offset from the layer size. At 90 and
		/// 270 degrees width and height swap. Example: a 200x100 layer at 90 degrees gives a
		/// 100x200 thumb with renderOffset.Y = -200. Angle0 and Angle180 set renderOffset.Y to 0,
		/// so an earlier offset does not carry over.
		/// </summary>
		private void UpdateRotation() {
			switch (Rotation) {
			case RotationAngle.Angle0:
				thumbSize.Width = size.Width;
				thumbSize.Height = size.Height;
				renderOffset.Y = 0d;
				break;
			case RotationAngle.Angle90:
				layerThumb.RenderTransformOrigin = new Point(0d, 1d);
				thumbSize.Width = size.Height;
				thumbSize.Height = size.Width;
				renderOffset.Y = -thumbSize.Height;
				break;
			case RotationAngle.Angle180:
				layerThumb.RenderTransformOrigin = new Point(0.5, 0.5);
				thumbSize.Width = size.Width;
				thumbSize.Height = size.Height;
				renderOffset.Y = 0d;
				break;
			case RotationAngle.Angle270:
				layerThumb.RenderTransformOrigin = new Point(0d, 0d);
				thumbSize.Width = size.Height;
				thumbSize.Height = size.Width;
				renderOffset.Y = thumbSize.Width;
				break;
			}
			// The enum's numeric value is used as the angle in degrees; Angle0 leaves the previous
			// RenderTransformOrigin, which has no effect at zero degrees.
			RotateTransform transform = new RotateTransform();
			transform.Angle = (int)Rotation;
			layerThumb.RenderTransform = transform;
		}

		/// <summary>
		/// Any value other than Collapsed, Hidden included, leaves handlesVisible true.
		/// </summary>
		private void SetHandlesVisibility(Visibility visibility) {
			foreach (Thumb handle in resizeThumbs) {
				handle.Visibility = visibility;
			}
			if (visibility == Visibility.Collapsed) {
				handlesVisible = false;
				return;
			}
			handlesVisible = true;
		}

		/// <summary>
		/// Bounds are strict: left must be above 0 and left + width below the canvas width.
		/// Example: on a canvas 300 wide with width 298, left 1 (total 299) passes but left 2
		/// (total 300) fails. CanMoveVertically applies the same rule to top and height.
		/// </summary>
		private bool CanMoveHorizontally(double left, double width) {
			if (left <= 0d) {
				return false;
			}
			if (width + left >= parentCanvas.ActualWidth) {
				return false;
			}
			return true;
		}

		private bool CanMoveVertically(double top, double height) {
			if (top <= 0d) {
				return false;
			}
			if (height + top >= parentCanvas.ActualHeight) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Recomputes thumbSize and renderOffset from size and Rotation, then places the unrotated
		/// thumb so the rotated box appears at position. Example: at 90 degrees with position (10,
		/// 20) and size 200x100, the thumb is 100x200 at left 10 and top 20 - 200 = -180.
		/// </summary>
		internal void Refresh() {
			UpdateRotation();
			Canvas.SetLeft(layerThumb, position.X + renderOffset.X);
			Canvas.SetTop(layerThumb, position.Y + renderOffset.Y);
			layerThumb.Width = thumbSize.Width;
			layerThumb.Height = thumbSize.Height;
		}
	}
}
