/*
 * Renders a free-draw annotation as one or more WPF polylines placed directly on this canvas,
 * built from the control model's path values and scaled by _realScale. Each path value adds one
 * point to the current polyline, and a value whose X2 and Y2 are both negative ends that stroke,
 * so the next point goes into a new polyline. Mouse handlers on every polyline thicken the strokes
 * on hover or press, raise their z-order, and raise the editing, selection and resize callbacks. A
 * handler on the parent canvas ends the current stroke on right-click and restores normal
 * thickness on left-click. Loading builds the polylines and hooks the parent, while unloading
 * disposes, which unhooks handlers and drops the polyline list so a later load rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CyraNia.WPF.Imaging.Annotations.Objects;

namespace CyraNia.WPF.Imaging.Annotations
{
	internal sealed partial class ShapeContainer : Canvas, IDisposable
	{
		/// <summary>
		/// Set only when loaded inside a Canvas; Dispose uses it to detach the right/left click
		/// handler from the parent.
		/// </summary>
		private Canvas _parent;

		/// <summary>
		/// Always this container itself (set in the constructor), so every polyline and close icon
		/// is a direct child of this canvas.
		/// </summary>
		private Canvas _childCanvas;

		private bool _isContainerEnabled;

		private bool _drawingEnabled = true;

		/// <summary>
		/// Never holds BoundaryCircle, because SetShapeSettings stores None in its place.
		/// </summary>
		private ShapeSettings _shapeSettings;

		private bool _needToRecalculatePath;

		private bool _mouseDown;

		private bool _isInChangeState;

		private bool _isInResizeFreeDrawState;

		private string _bindingPath = string.Empty;

		/// <summary>
		/// Factor applied to both point coordinates (Denormalize) and stroke thickness; for
		/// example, a point (10, 20) at scale 1.5 is drawn at (15, 30).
		/// </summary>
		private double _realScale = 1;

		/// <summary>
		/// The polyline that AddPoint currently extends; it is always the last entry in polylines
		/// while the list exists.
		/// </summary>
		private Polyline freeDrawDrawingPolyline;

		private bool _selectionEnabled;

		/// <summary>
		/// Shared with freeDrawDrawingPolyline.Points, so adding to this collection immediately
		/// extends the visible stroke.
		/// </summary>
		private PointCollection polyLinePointsCollection;

		private double _strokeThickness;

		private SolidColorBrush _stroke;

		/// <summary>
		/// Every stroke of this annotation; set to null by Dispose, which ContainerLoaded checks to
		/// rebuild the list.
		/// </summary>
		private List<Polyline> polylines = new List<Polyline>();

		private ICFreeDrawAnnotation _controlModel;

		private StartedEditingFreeDrawContainerCallBack pathEditingStarted;

		private FreeDrawSelectionChangedEventHandler freeDrawSelectionChanged;

		private SelectedStateCallBack selectedStateCallBack;

		private PathResizedEventHandler pathResized;

		internal ShapeContainer()
		{
			// The constructor starts with a single empty stroke that already has its mouse
			// handlers, so points can be added before the container is loaded.
			this.InitializeComponent();
			this._childCanvas = this;
			this.freeDrawDrawingPolyline = new Polyline();
			this.AddEventHandlersToFreeDrawPolyLine();
			this.polyLinePointsCollection = new PointCollection();
			this.polylines.Add(this.freeDrawDrawingPolyline);
		}

		internal Canvas GetChildCanvas()
		{
			return this._childCanvas;
		}

		internal bool IsSelectionEnabled()
		{
			return this._selectionEnabled;
		}

		internal void SetSelectionEnabled(bool enable)
		{
			this._selectionEnabled = enable;
		}

		internal double GetRealScale()
		{
			return this._realScale;
		}

		internal void SetRealScale(double scaleFactor)
		{
			this._realScale = scaleFactor;
		}

		internal bool IsContainerEnabled
		{
			get
			{
				return this._isContainerEnabled;
			}
			set
			{
				// Disabling also clears _mouseDown so hover and parent clicks change thickness
				// again; the new value then doubles or restores the stroke width of all polylines.
				if (!value)
				{
					this._mouseDown = false;
				}
				this._isContainerEnabled = value;
				this.SetFreeDrawChildEnabled(this._isContainerEnabled);
			}
		}

		internal bool IsDrawingEnabled()
		{
			return this._drawingEnabled;
		}

		internal void SetDrawingEnabled(bool enable)
		{
			this._drawingEnabled = enable;
		}

		internal ShapeSettings GetShapeSettings()
		{
			return this._shapeSettings;
		}

		internal void SetShapeSettings(ShapeSettings settings)
		{
			// BoundaryCircle is not kept for free-draw containers and is stored as None.
			if (settings == ShapeSettings.BoundaryCircle)
			{
				this._shapeSettings = ShapeSettings.None;
				return;
			}
			this._shapeSettings = settings;
		}

		internal bool NeedToRecalculatePath()
		{
			return this._needToRecalculatePath;
		}

		internal void SetNeedToRecalculatePath(bool calculate)
		{
			this._needToRecalculatePath = calculate;
		}

		internal string GetBindingPath()
		{
			return this._bindingPath;
		}

		internal void SetBindingPath(string path)
		{
			this._bindingPath = path;
		}

		internal double GetStrokeThickness()
		{
			return this._strokeThickness;
		}

		internal void SetStrokeThickness(double strokeThickness)
		{
			this._strokeThickness = strokeThickness;
		}

		internal SolidColorBrush GetStroke()
		{
			return this._stroke;
		}

		internal void SetStroke(SolidColorBrush stroke)
		{
			this._stroke = stroke;
		}

		internal ICFreeDrawAnnotation GetControlModel()
		{
			return this._controlModel;
		}

		internal void SetControlModel(ICFreeDrawAnnotation controlModel)
		{
			this._controlModel = controlModel;
		}

		internal bool IsInChangeState()
		{
			return this._isInChangeState;
		}

		internal void SetIsInChangeState(bool isInState)
		{
			this._isInChangeState = isInState;
		}

		internal bool IsInResizeFreeDrawState()
		{
			// Both methods read and write _mouseDown, the flag that stops hover and parent
			// left-clicks from changing thickness, not _isInResizeFreeDrawState.
			return this._mouseDown;
		}

		internal void SetIsInResizeFreeDrawState(bool isResizing)
		{
			this._mouseDown = isResizing;
		}

		private void ContainerLoaded(object sender, RoutedEventArgs e)
		{
			// If the parent is not a Canvas, nothing is hooked and nothing is drawn.
			this._parent = (this.Parent as Canvas);
			if (this._parent == null)
			{
				return;
			}
			this._parent.MouseDown += new MouseButtonEventHandler(this.OnMouseDownParentMouseDown);
			// polylines is null only after Dispose, so an unload followed by a reload starts again
			// from one fresh, empty stroke.
			if (this.polylines == null)
			{
				this.freeDrawDrawingPolyline = new Polyline();
				this.AddEventHandlersToFreeDrawPolyLine();
				this.polyLinePointsCollection = new PointCollection();
				this.polylines = new List<Polyline>();
				this.polylines.Add(this.freeDrawDrawingPolyline);
			}
			// The points are rebuilt from the control model on every load; only afterwards is the
			// container marked as being in change state.
			this.DrawPolylines(this._childCanvas);
			this._isInChangeState = true;
		}

		private void OnMouseDownParentMouseDown(object sender, MouseButtonEventArgs e)
		{
			// A right-click marks the last path value with X2 = Y2 = -2, so DrawPolylines ends the
			// stroke there and any later point starts a new polyline.
			if (e.RightButton == MouseButtonState.Pressed)
			{
				this._mouseDown = false;
				if (this.GetControlModel().GetFreeDrawPathValues() != null && this.GetControlModel().GetFreeDrawPathValues().Count > 0)
				{
					this.GetControlModel().GetFreeDrawPathValues()[this.GetControlModel().GetFreeDrawPathValues().Count - 1].X2 = -2.0;
					this.GetControlModel().GetFreeDrawPathValues()[this.GetControlModel().GetFreeDrawPathValues().Count - 1].Y2 = -2.0;
				}
			}
			// This also runs after a right-click in the same event, since _mouseDown has just been
			// cleared; a left-click then leaves the resize state and restores normal thickness.
			if (!this._mouseDown && e.LeftButton == MouseButtonState.Pressed)
			{
				this._isInResizeFreeDrawState = false;
				this.SetFreeDrawChildEnabled(false);
			}
		}

		private void ContainerUnloaded(object sender, RoutedEventArgs e)
		{
			// Unloading fully disposes the container; ContainerLoaded rebuilds the stroke list if
			// the container is loaded again.
			this.Dispose();
		}

		private void FreeDrawContainerMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (this.pathResized != null)
			{
				this.pathResized(this);
			}
		}

		private void FreeDrawContainerMouseEnter(object sender, MouseEventArgs e)
		{
			if (!this._mouseDown)
			{
				this.SetFreeDrawChildEnabled(true);
			}
		}

		private void FreeDrawContainerMouseLeave(object sender, MouseEventArgs e)
		{
			// Thickness is kept while a stroke has been pressed (_isInResizeFreeDrawState), so
			// moving off the line does not undo the highlight; a left-click on the parent clears
			// it.
			if (!this._mouseDown && !this._isInResizeFreeDrawState)
			{
				this.SetFreeDrawChildEnabled(false);
			}
		}

		private void FreeDrawMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (this.pathEditingStarted != null)
			{
				this.pathEditingStarted(this);
			}
			this._isInResizeFreeDrawState = true;
			// objectPriority is a shared static counter, so each press places this annotation's
			// strokes above every object raised before it.
			ICAnnotationObjects.objectPriority++;
			if (this.polylines != null)
			{
				foreach (Polyline polyline in this.polylines)
				{
					if (polyline != null)
					{
						Panel.SetZIndex(polyline, ICAnnotationObjects.objectPriority);
					}
				}
			}
			this.SetFreeDrawChildEnabled(true);
			// Only a double or later click raises the selected-state callback; a single press just
			// starts editing and highlights.
			if (e.ClickCount > 1 && this.selectedStateCallBack != null)
			{
				this.selectedStateCallBack(this);
			}
			// Marking the event handled keeps it from bubbling to the parent canvas, so
			// OnMouseDownParentMouseDown does not immediately undo the highlight.
			e.Handled = true;
		}

		internal void AddPathEditingStartedHandler(StartedEditingFreeDrawContainerCallBack PathEditingStartedDelegate)
		{
			// Lock-free subscribe: combine with a snapshot and publish it only if the field still
			// equals that snapshot, retrying when another thread changed it in between. Every
			// Add/Remove method below follows the same pattern, and removing a delegate that is
			// not subscribed leaves the list unchanged.
			StartedEditingFreeDrawContainerCallBack startedEditingFreeDrawContainerCallBack = this.pathEditingStarted;
			StartedEditingFreeDrawContainerCallBack startedEditingFreeDrawContainerCallBack2;
			do
			{
				startedEditingFreeDrawContainerCallBack2 = startedEditingFreeDrawContainerCallBack;
				StartedEditingFreeDrawContainerCallBack value = (StartedEditingFreeDrawContainerCallBack)Delegate.Combine(startedEditingFreeDrawContainerCallBack2, PathEditingStartedDelegate);
				startedEditingFreeDrawContainerCallBack = Interlocked.CompareExchange<StartedEditingFreeDrawContainerCallBack>(ref this.pathEditingStarted, value, startedEditingFreeDrawContainerCallBack2);
			}
			while (startedEditingFreeDrawContainerCallBack != startedEditingFreeDrawContainerCallBack2);
		}

		internal void RemovePathEditingStartedHandler(StartedEditingFreeDrawContainerCallBack PathEditingStartedDelegate)
		{
			StartedEditingFreeDrawContainerCallBack startedEditingFreeDrawContainerCallBack = this.pathEditingStarted;
			StartedEditingFreeDrawContainerCallBack startedEditingFreeDrawContainerCallBack2;
			do
			{
				startedEditingFreeDrawContainerCallBack2 = startedEditingFreeDrawContainerCallBack;
				StartedEditingFreeDrawContainerCallBack value = (StartedEditingFreeDrawContainerCallBack)Delegate.Remove(startedEditingFreeDrawContainerCallBack2, PathEditingStartedDelegate);
				startedEditingFreeDrawContainerCallBack = Interlocked.CompareExchange<StartedEditingFreeDrawContainerCallBack>(ref this.pathEditingStarted, value, startedEditingFreeDrawContainerCallBack2);
			}
			while (startedEditingFreeDrawContainerCallBack != startedEditingFreeDrawContainerCallBack2);
		}

		internal void AddFreeDrawSelectionChangedHandler(FreeDrawSelectionChangedEventHandler FreeDrawSelChanged)
		{
			FreeDrawSelectionChangedEventHandler freeDrawSelectionChangedEventHandler = this.freeDrawSelectionChanged;
			FreeDrawSelectionChangedEventHandler freeDrawSelectionChangedEventHandler2;
			do
			{
				freeDrawSelectionChangedEventHandler2 = freeDrawSelectionChangedEventHandler;
				FreeDrawSelectionChangedEventHandler value = (FreeDrawSelectionChangedEventHandler)Delegate.Combine(freeDrawSelectionChangedEventHandler2, FreeDrawSelChanged);
				freeDrawSelectionChangedEventHandler = Interlocked.CompareExchange<FreeDrawSelectionChangedEventHandler>(ref this.freeDrawSelectionChanged, value, freeDrawSelectionChangedEventHandler2);
			}
			while (freeDrawSelectionChangedEventHandler != freeDrawSelectionChangedEventHandler2);
		}

		internal void RemoveFreeDrawSelectionChangedHandler(FreeDrawSelectionChangedEventHandler FreeDrawSelChanged)
		{
			FreeDrawSelectionChangedEventHandler freeDrawSelectionChangedEventHandler = this.freeDrawSelectionChanged;
			FreeDrawSelectionChangedEventHandler freeDrawSelectionChangedEventHandler2;
			do
			{
				freeDrawSelectionChangedEventHandler2 = freeDrawSelectionChangedEventHandler;
				FreeDrawSelectionChangedEventHandler value = (FreeDrawSelectionChangedEventHandler)Delegate.Remove(freeDrawSelectionChangedEventHandler2, FreeDrawSelChanged);
				freeDrawSelectionChangedEventHandler = Interlocked.CompareExchange<FreeDrawSelectionChangedEventHandler>(ref this.freeDrawSelectionChanged, value, freeDrawSelectionChangedEventHandler2);
			}
			while (freeDrawSelectionChangedEventHandler != freeDrawSelectionChangedEventHandler2);
		}

		internal void AddSelectedStateCallBackHandler(SelectedStateCallBack SelectedStateCB)
		{
			SelectedStateCallBack selectedStateCallBack = this.selectedStateCallBack;
			SelectedStateCallBack selectedStateCallBack2;
			do
			{
				selectedStateCallBack2 = selectedStateCallBack;
				SelectedStateCallBack value = (SelectedStateCallBack)Delegate.Combine(selectedStateCallBack2, SelectedStateCB);
				selectedStateCallBack = Interlocked.CompareExchange<SelectedStateCallBack>(ref this.selectedStateCallBack, value, selectedStateCallBack2);
			}
			while (selectedStateCallBack != selectedStateCallBack2);
		}

		internal void RemoveSelectedStateCallBackHandler(SelectedStateCallBack SelectedStateCB)
		{
			SelectedStateCallBack selectedStateCallBack = this.selectedStateCallBack;
			SelectedStateCallBack selectedStateCallBack2;
			do
			{
				selectedStateCallBack2 = selectedStateCallBack;
				SelectedStateCallBack value = (SelectedStateCallBack)Delegate.Remove(selectedStateCallBack2, SelectedStateCB);
				selectedStateCallBack = Interlocked.CompareExchange<SelectedStateCallBack>(ref this.selectedStateCallBack, value, selectedStateCallBack2);
			}
			while (selectedStateCallBack != selectedStateCallBack2);
		}

		internal void AddPathResizedHandler(PathResizedEventHandler PathResizedHandler)
		{
			PathResizedEventHandler pathResizedEventHandler = this.pathResized;
			PathResizedEventHandler pathResizedEventHandler2;
			do
			{
				pathResizedEventHandler2 = pathResizedEventHandler;
				PathResizedEventHandler value = (PathResizedEventHandler)Delegate.Combine(pathResizedEventHandler2, PathResizedHandler);
				pathResizedEventHandler = Interlocked.CompareExchange<PathResizedEventHandler>(ref this.pathResized, value, pathResizedEventHandler2);
			}
			while (pathResizedEventHandler != pathResizedEventHandler2);
		}

		internal void RemovePathResizedHandler(PathResizedEventHandler PathResizedHandler)
		{
			PathResizedEventHandler pathResizedEventHandler = this.pathResized;
			PathResizedEventHandler pathResizedEventHandler2;
			do
			{
				pathResizedEventHandler2 = pathResizedEventHandler;
				PathResizedEventHandler value = (PathResizedEventHandler)Delegate.Remove(pathResizedEventHandler2, PathResizedHandler);
				pathResizedEventHandler = Interlocked.CompareExchange<PathResizedEventHandler>(ref this.pathResized, value, pathResizedEventHandler2);
			}
			while (pathResizedEventHandler != pathResizedEventHandler2);
		}

		private void DrawPolylines(Canvas parentCanvas)
		{
			// The current stroke takes the present thickness and brush before the path values are
			// replayed into it.
			this.freeDrawDrawingPolyline.StrokeThickness = this.GetStrokeThickness() * this._realScale;
			this.freeDrawDrawingPolyline.Stroke = this.GetStroke();
			this.freeDrawDrawingPolyline.Points = this.polyLinePointsCollection;
			// The Contains check lets this run again on load without adding the same polyline
			// twice.
			if (!this._childCanvas.Children.Contains(this.freeDrawDrawingPolyline))
			{
				this._childCanvas.Children.Add(this.freeDrawDrawingPolyline);
			}
			if (this.GetControlModel().GetFreeDrawPathValues() != null && this.GetControlModel().GetFreeDrawPathValues().Count > 0)
			{
				// For values A, B (X2 = Y2 = -2), C this yields a polyline [A, B] followed by a
				// polyline [C]; if the last value is marked, an empty polyline is left open for
				// new points.
				foreach (ICPathValues icpathValues in this.GetControlModel().GetFreeDrawPathValues())
				{
					this.AddPoint(icpathValues);
					if (icpathValues.X2 < 0.0 && icpathValues.Y2 < 0.0)
					{
						this.AddNewPolyline();
					}
				}
				// The control model creates its close element only when at least one path value
				// exists.
				this.GetControlModel().CreateCloseUIElement();
			}
		}

		private Point Denormalize(Point point)
		{
			return new Point(point.X * this._realScale, point.Y * this._realScale);
		}

		internal void AddPathValueReceivedHandler(ICPathValues point)
		{
		}

		internal void RemovePreviousControlUIElement(ICPathValues point)
		{
			// Only the icon's visible part is a child of this canvas, so that is what is removed.
			if (point.GetCloseIconUIElement() != null)
			{
				this._childCanvas.Children.Remove(point.GetCloseIconUIElement().GetVisiblePart());
			}
		}

		internal void AddPoint(ICPathValues tmp_point)
		{
			// The stored location is multiplied by _realScale before being added to the current
			// stroke.
			Point point = this.Denormalize(tmp_point.GetLocation());
			this.polyLinePointsCollection.Add(point);
		}

		internal void AddNewPolyline()
		{
			// Starts a new stroke with the current brush and scaled thickness; later AddPoint
			// calls extend this polyline instead of the previous one.
			this.freeDrawDrawingPolyline = new Polyline();
			this.AddEventHandlersToFreeDrawPolyLine();
			this.polyLinePointsCollection = new PointCollection();
			this.freeDrawDrawingPolyline.StrokeThickness = this.GetStrokeThickness() * this._realScale;
			this.freeDrawDrawingPolyline.Stroke = this.GetStroke();
			this.freeDrawDrawingPolyline.Points = this.polyLinePointsCollection;
			this.polylines.Add(this.freeDrawDrawingPolyline);
			if (!this._childCanvas.Children.Contains(this.freeDrawDrawingPolyline))
			{
				this._childCanvas.Children.Add(this.freeDrawDrawingPolyline);
			}
		}

		private void AddEventHandlersToFreeDrawPolyLine()
		{
			Polyline polyline = this.freeDrawDrawingPolyline;
			// Each handler is removed before it is added, so calling this again for the same
			// polyline never subscribes it twice.
			polyline.MouseEnter -= new MouseEventHandler(this.FreeDrawContainerMouseEnter);
			this.freeDrawDrawingPolyline.MouseEnter += new MouseEventHandler(this.FreeDrawContainerMouseEnter);
			this.freeDrawDrawingPolyline.MouseLeave -= new MouseEventHandler(this.FreeDrawContainerMouseLeave);
			this.freeDrawDrawingPolyline.MouseLeave += new MouseEventHandler(this.FreeDrawContainerMouseLeave);
			this.freeDrawDrawingPolyline.MouseDown -= new MouseButtonEventHandler(this.FreeDrawMouseDown);
			this.freeDrawDrawingPolyline.MouseDown += new MouseButtonEventHandler(this.FreeDrawMouseDown);
			this.freeDrawDrawingPolyline.MouseUp -= new MouseButtonEventHandler(this.FreeDrawContainerMouseUp);
			this.freeDrawDrawingPolyline.MouseUp += new MouseButtonEventHandler(this.FreeDrawContainerMouseUp);
		}

		private void SetFreeDrawChildEnabled(bool enabled)
		{
			if (this.polylines != null)
			{
				foreach (Polyline polyline2 in this.polylines)
				{
					if (polyline2 == null)
					{
						continue;
					}
					// Enabled strokes are drawn at double width; for example, thickness 3 at scale
					// 1.5 gives 9 when enabled and 4.5 otherwise.
					polyline2.StrokeThickness = (enabled ? (this.GetStrokeThickness() * 2.0 * this._realScale) : (this.GetStrokeThickness() * this._realScale));
				}
			}
		}

		internal void AddFreeDrawPointReceivedHandler(ICPathValues point)
		{
			this.AddPoint(point);
		}

		internal void ClearContainerCanvas()
		{
			// Clearing the children also removes close icons; the container then restarts with one
			// empty stroke and replays every path value from the model.
			this._childCanvas.Children.Clear();
			this.freeDrawDrawingPolyline = new Polyline();
			this.AddEventHandlersToFreeDrawPolyLine();
			this.polyLinePointsCollection = new PointCollection();
			this.polylines = new List<Polyline>();
			this.polylines.Add(this.freeDrawDrawingPolyline);
			this.DrawPolylines(this);
		}

		public void Dispose()
		{
			if (this._childCanvas != null)
			{
				// Clearing the children and unhooking every handler lets the polylines and the
				// parent drop their references to this container.
				this._childCanvas.Children.Clear();
			}
			if (this._parent != null)
			{
				this._parent.MouseDown -= new MouseButtonEventHandler(this.OnMouseDownParentMouseDown);
			}
			if (this.polylines != null)
			{
				foreach (Polyline polyline in this.polylines)
				{
					if (polyline == null)
					{
						continue;
					}
					polyline.MouseEnter -= new MouseEventHandler(this.FreeDrawContainerMouseEnter);
					polyline.MouseLeave -= new MouseEventHandler(this.FreeDrawContainerMouseLeave);
					polyline.MouseDown -= new MouseButtonEventHandler(this.FreeDrawMouseDown);
					polyline.MouseUp -= new MouseButtonEventHandler(this.FreeDrawContainerMouseUp);
				}
				// The null list is the signal ContainerLoaded uses to rebuild the strokes on a
				// later load.
				this.polylines = null;
				this.freeDrawDrawingPolyline = null;
			}
		}

		/// <summary>
		/// The callback types each receive the container that raised them: selection changes also
		/// pass a size and location, and the other three pass only the container.
		/// </summary>
		internal delegate void FreeDrawSelectionChangedEventHandler(ShapeContainer container, ICSize size, Point location);

		internal delegate void SelectedStateCallBack(ShapeContainer container);

		internal delegate void PathResizedEventHandler(ShapeContainer container);

		internal delegate void StartedEditingFreeDrawContainerCallBack(ShapeContainer container);
	}
}
