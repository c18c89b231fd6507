/*
 * ************************************Readme*****************************************
 * Summary
 * 
 * This class contains the logic for line annotation objects. This class interacts with the corresponding LineContainer.xaml file.
 * 
 * MouseLeftButtonDownEvent - This event is being subscribed to every path of the annotation. A single click brings the annotation
 *           to the foreground, shows its thumbs and, when the container is enabled, starts moving the annotation with the mouse.
 *           A double click asks for the removal of the annotation.
 * 
 * MouseLeftButtonUpEvent - This event is being subscribed to the following UI objects
 * *Path - When the user lets go of the path, the code stops moving and notifies that the annotation is in place.
 * *Canvas - When the user lets go of the mouse button on the parent Canvas, the code stops moving the annotation.
 * 
 * MouseMovementTracker - Every time the mouse pointer moves on the parent Canvas, the code adjusts the location of the annotation.
 * 
 * MouseEnterEvent - When the mouse pointer enters a path of the annotation, the cursor changes accordingly.
 * 
 * MouseLeaveEvent - When the mouse pointer leaves a path of the annotation, the cursor changes accordingly.
 * 
 * The class contains two thumbs marking the start and end points of the line. Dragging a thumb moves the corresponding point.
 * 
 * The class also subscribes to the Loaded event of the Canvas in order to create and add the path elements. The parent Canvas
 * (determined by checking the "Parent" property) is used to track the mouse pointer.
 * 
 * When handles are enabled, two marker paths are drawn at the end point of the line; when bisks are enabled as well,
 * two more marker paths are drawn at the start point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading;

namespace CyraNia.WPF.Imaging.Annotations
{
    internal sealed partial class LineContainer : Canvas, IDisposable
    {
        #region IC Annotation object delegates

        /// <summary>
        /// Delegate that is invoked by the annotation whenever one of its properties are updated.
        /// </summary>
        /// <param name="annControl">Sends a reference to the annotation triggering the event. You can use this to grab a references to the annotation object and allow further modifications of the annotation based on the triggered event.</param>
        /// <param name="locationDimensions">Sends the the annotation's current dimension object.</param>
        /// <param name="annotationLocation">Sends the annotation's current location defined as a Point.</param>
        internal delegate void ICLineAnnotationUpdatedEvent(LineContainer annControl, ICSize locationDimensions, Point annotationLocation);
        /// <summary>
        /// Delegate that is invoked by the annotation when a user intends to remove the annotation from the displayed image.
        /// </summary>
        /// <param name="annControl">Sends a reference to the annotation triggering the event. You can use this to grab a references to the annotation object and allow further modifications of the annotation based on the triggered event.</param>
        internal delegate void ICLineAnnotationRemovedEvent(LineContainer annControl);
        /// <summary>
        /// Delegate that is involved by the annotation when a user intents to bring the annotation into focus when with several other annotations on an image.
        /// </summary>
        /// <param name="annControl">Sends a reference to the annotation triggering the event. You can use this to grab a references to the annotation object and allow further modifications of the annotation based on the triggered event.</param>
        internal delegate void ICLineAnnotationFocusEvent(LineContainer annControl);
        /// <summary>
        /// Delegate that is invoked after completing the annotation locating process. This is used primarilay to update the parent Canvas.
        /// </summary>
        /// <param name="annControl">Sends a reference to the annotation triggering the event. You can use this to grab a references to the annotation object and allow further modifications of the annotation based on the triggered event.</param>
        internal delegate void ICLineAnnotationLocationSet(LineContainer annControl);

        #endregion

        #region Declarations

        #region Lists
        /// <summary>
        /// List containing the thumb elements marking the start and end points of the line.
        /// </summary>
        private List<Thumb> _Thumbs = new List<Thumb>();
        #endregion

        /// <summary>
        /// Always this instance; assigned in the constructor.
        /// </summary>
        private Canvas canvas;
        /// <summary>
        /// The underlying Canvas on which this annotation object should ultimately suspend itself.
        /// </summary>
        private Canvas _parentCanvas;
        /// <summary>
        /// Defines whether the thumb controls are currently visible and the annotation can be moved with the mouse.
        /// </summary>
        private bool _isContainerEnabled;
        /// <summary>
        /// Defines whether dragging a thumb control moves the corresponding point of the line.
        /// </summary>
        private bool _enableAnnotationMove = true;
        /// <summary>
        /// Defines the annotation's rotation.
        /// </summary>
        private RotationAngle _rotation;
        /// <summary>
        /// Defines whether the annotation currently moves using the mouse cursor. In other words, when the user clicks the annotation, and drags it to a different location on the parent canvas, this variable is set to true. When the user drops the annotation, this variable is set to false.
        /// </summary>
        private bool _enableMove;
        /// <summary>
        /// Defines the annotation's current zoom level.
        /// </summary>
        private double _currentZoom = 1.0;
        /// <summary>
        /// Defines the text shown as the tool tip of the line.
        /// </summary>
        private string _toolTipText = string.Empty;
        /// <summary>
        /// Defines the last known mouse pointer location while the annotation is being moved.
        /// </summary>
        private System.Windows.Point _currentMousePoint = new System.Windows.Point(0, 0);

        /// <summary>
        /// Holds a reference to the path representing the line.
        /// </summary>
        private Path _path;
        /// <summary>
        /// The path figure object.
        /// </summary>
        private PathFigure _pathfigure;
        /// <summary>
        /// The line segment object combined with PathFigure creating a path geometry
        /// </summary>
        private LineSegment _linesegment;
        /// <summary>
        /// Holds a reference to the path representing the left marker at the end point.
        /// </summary>
        private Path _path_left_1;
        /// <summary>
        /// The path figure object.
        /// </summary>
        private PathFigure _pathfigure_left_1;
        /// <summary>
        /// The line segment object combined with PathFigure creating a path geometry
        /// </summary>
        private LineSegment _linesegment_left_1;
        /// <summary>
        /// Holds a reference to the path representing the left bisk marker at the start point.
        /// </summary>
        private Path _path_left_2;
        /// <summary>
        /// The path figure object.
        /// </summary>
        private PathFigure _pathfigure_left_2;
        /// <summary>
        /// The line segment object combined with PathFigure creating a path geometry
        /// </summary>
        private LineSegment _linesegment_left_2;
        /// <summary>
        /// Holds a reference to the path representing the right marker at the end point.
        /// </summary>
        private Path _path_right_1;
        /// <summary>
        /// The path figure object.
        /// </summary>
        private PathFigure _pathfigure_right_1;
        /// <summary>
        /// The line segment object combined with PathFigure creating a path geometry
        /// </summary>
        private LineSegment _linesegment_right_1;
        /// <summary>
        /// Holds a reference to the path representing the right bisk marker at the start point.
        /// </summary>
        private Path _path_right_2;
        /// <summary>
        /// The path figure object.
        /// </summary>
        private PathFigure _pathfigure_right_2;
        /// <summary>
        /// The line segment object combined with PathFigure creating a path geometry
        /// </summary>
        private LineSegment _linesegment_right_2;
        /// <summary>
        /// Defines the end point of the line.
        /// </summary>
        private ICSize _endpoint = new ICSize(0, 0);
        /// <summary>
        /// Defines the start point of the line.
        /// </summary>
        private System.Windows.Point _startpoint = new System.Windows.Point(0, 0);
        /// <summary>
        /// Defines whether the dimensions are reported and set without applying the zoom level.
        /// </summary>
        private bool _useUnscaledDimensions;
        /// <summary>
        /// Defines whether the marker paths at the end point are drawn.
        /// </summary>
        private bool _handleEnabled;
        /// <summary>
        /// Defines whether the bisk marker paths at the start point are drawn.
        /// </summary>
        private bool _biskEnabled;
        private bool _UIReady;
        /// <summary>
        /// Defines the line stroke width.
        /// </summary>
        private double _lineWidth;
        /// <summary>
        /// Defines the line stroke color.
        /// </summary>
        private SolidColorBrush _strokeBrush;
        #endregion

        internal LineContainer()
        {
            InitializeComponent();
            // canvas is always this instance. Paths and thumbs are added to the annotation's own
            // children, while _parentCanvas is the host it sits on.
            canvas = this;

            // The main path's handlers are attached here, and Loaded removes and attaches them
            // again, so a repeated Loaded does not add them twice. Marker paths receive theirs in Loaded.
            _path = new Path();

            // Defines the left button down functionality
            _path.MouseLeftButtonDown += new MouseButtonEventHandler(Element_MouseLeftButtonDown);

            // Defines the mouse enter functionality
            _path.MouseEnter += new MouseEventHandler(Element_MouseEnter);

            // Defines the mouse leave functionality
            _path.MouseLeave += new MouseEventHandler(Element_MouseLeave);

            // Defines the mouse button release functionality
            _path.MouseLeftButtonUp += new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
        }

        #region Properties
        internal Canvas AnnotationCanvas
        {
            get { return canvas; }
        }

        internal Path HeaderPath
        {
            get { return _path; }
        }

        internal bool UseUnscaledDimensions
        {
            get { return _useUnscaledDimensions; }
            set { _useUnscaledDimensions = value; }
        }

        internal bool HandleEnabled
        {
            get { return _handleEnabled; }
            set { _handleEnabled = value; }
        }

        internal bool BiskEnabled
        {
            get { return _biskEnabled; }
            set { _biskEnabled = value; }
        }

        internal ICSize Dimensions
        {
            get
            {
                // _startpoint and _endpoint are kept in zoomed canvas pixels, and Dimensions
                // reports the end point relative to the start point in unzoomed units. At zoom 2,
                // a start of (40, 60) and an end of (100, 160) give Location (20, 30) and
                // Dimensions (100 / 2 - 20, 160 / 2 - 30) = (30, 50).
                if (!this.UseUnscaledDimensions)
                {
                    return new ICSize(_endpoint.Width / _currentZoom - this.Location.X, _endpoint.Height / _currentZoom - this.Location.Y);
                }

                // Only the end point is taken without the zoom here, while Location comes through
                // its own getter. At zoom 1.0 both branches give the same result.
                return new ICSize(_endpoint.Width - this.Location.X, _endpoint.Height - this.Location.Y);
            }
            set
            {
                // The setter adds the size to the current Location, so Zoom and then Location must
                // be set before Dimensions. At zoom 2 with Location (20, 30), Dimensions (30, 50)
                // stores the end point at ((20 + 30) * 2, (30 + 50) * 2) = (100, 160).
                if (!this.UseUnscaledDimensions)
                {
                    _endpoint.Width = (this.Location.X + value.Width) * _currentZoom;
                    _endpoint.Height = (this.Location.Y + value.Height) * _currentZoom;
                    return;
                }

                _endpoint.Width = this.Location.X + value.Width;
                _endpoint.Height = this.Location.Y + value.Height;
            }
        }

        internal System.Windows.Point Location
        {
            // Location is derived from the zoomed start point on every read, so changing Zoom
            // alone changes what it reports. A start point stored as (20, 10) reads (10, 5) at
            // zoom 2 and (5, 2.5) at zoom 4. A zoom of 0 yields infinite or NaN coordinates rather
            // than an exception.
            get { return new System.Windows.Point(_startpoint.X / _currentZoom, _startpoint.Y / _currentZoom); }
            // The value is scaled by the zoom in effect at the moment of the call, so Zoom must be
            // set first.
            set { _startpoint = new System.Windows.Point(value.X * _currentZoom, value.Y * _currentZoom); }
        }

        internal double Zoom
        {
            get { return _currentZoom; }
            // Only the factor is stored. Neither point is rescaled, and nothing on screen moves
            // until RefreshLocation runs or a drag occurs. Stroke thickness picks up the zoom only
            // when Loaded runs.
            set { _currentZoom = value; }
        }

        internal bool IsContainerEnabled
        {
            get { return _isContainerEnabled; }
            set
            {
                // The flag is stored by HideThumbControls, not here. Before Loaded the thumb list
                // is empty, so only the flag changes, and CreateThumb later reads it for each
                // thumb's initial visibility.
                if (value)
                {
                    this.HideThumbControls(Visibility.Visible);
                }
                else
                {
                    this.HideThumbControls(Visibility.Collapsed);
                }
            }
        }

        internal bool EnableAnnotationMove
        {
            get { return _enableAnnotationMove; }
            set { _enableAnnotationMove = value; }
        }

        internal RotationAngle Rotation
        {
            get { return _rotation; }
            set
            {
                // Degrees360 is stored as Degrees0, so the stored value never equals Degrees360.
                if (value == RotationAngle.Degrees360)
                {
                    _rotation = RotationAngle.Degrees0;
                    return;
                }

                _rotation = value;
            }
        }

        internal bool UIReady
        {
            get { return _UIReady; }
            set { _UIReady = value; }
        }

        internal string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value;

                // A null or empty text removes the tool tip instead of showing an empty one. Only
                // the main line carries it, not the marker paths.
                if (string.IsNullOrEmpty(_toolTipText))
                {
                    ToolTipService.SetToolTip(_path, null);
                    return;
                }

                ToolTipService.SetToolTip(_path, _toolTipText);
            }
        }

        internal double GetLineWidth()
        {
            return _lineWidth;
        }

        internal void SetLineWidth(double lineWidth)
        {
            _lineWidth = lineWidth;
        }

        internal SolidColorBrush GetLineColor()
        {
            return _strokeBrush;
        }

        internal void SetLineColor(SolidColorBrush strokeBrush)
        {
            _strokeBrush = strokeBrush;
        }
        #endregion

        private void LineContainer_Loaded(object sender, RoutedEventArgs e)
        {
            _parentCanvas = this.Parent as Canvas;

            // Nothing is built unless the parent is a Canvas: no geometry, marker paths or thumbs,
            // and no mouse tracking on the parent.
            if (_parentCanvas != null)
            {
                // If we have the annotation already on the parent canvas, we are going to enable all of the available functionality
                // and prepare the annotation for future modification.

                // This will enable modifying the annotation (e.g. - moving it across the parent canvas)
                _parentCanvas.MouseMove += new MouseEventHandler(Element_MouseMovementTracker);
                // A release on the parent ends a move even when the button is let go away from the
                // line's paths.
                _parentCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(Element_StopMoving);

                // Dispose removes the main path's handlers on unload, so they are attached again here.
                _path.MouseLeftButtonDown -= new MouseButtonEventHandler(Element_MouseLeftButtonDown);
                _path.MouseLeftButtonDown += new MouseButtonEventHandler(Element_MouseLeftButtonDown);
                _path.MouseLeftButtonUp -= new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
                _path.MouseLeftButtonUp += new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
                _path.MouseEnter -= new MouseEventHandler(Element_MouseEnter);
                _path.MouseEnter += new MouseEventHandler(Element_MouseEnter);
                _path.MouseLeave -= new MouseEventHandler(Element_MouseLeave);
                _path.MouseLeave += new MouseEventHandler(Element_MouseLeave);

                // Processing the stroke of the line
                _path.StrokeThickness = this.GetLineWidth() * _currentZoom;
                // Line width is in unzoomed pixels, so a width of 3 at zoom 2 gives a 6 pixel
                // stroke. Width and color must both be set before Loaded, because the setters only
                // store the values and do not update existing paths.
                _path.Stroke = this.GetLineColor();

                // Creating the path figure defining the start and end points of the line
                _pathfigure = new PathFigure();

                // Temporary setting the start point; the thumbs set the actual location
                _pathfigure.StartPoint = new System.Windows.Point(0, 0);

                _linesegment = new LineSegment();

                // Temporary setting the end point to an arbitrary location.
                _linesegment.Point = new System.Windows.Point(0, 0);
                _pathfigure.Segments.Add(_linesegment);

                PathGeometry path_geometry = new PathGeometry();
                path_geometry.Figures = new PathFigureCollection();
                path_geometry.Figures.Add(_pathfigure);
                _path.Data = path_geometry;

                // Adding the path onto the canvas,
                // however, only if the canvas doesn't already contain it.

                if ((_path.Parent == null) || (!_path.Parent.Equals(canvas)))
                {
                    // Loaded can run again after the control is re-added to the tree. The main
                    // path is created once in the constructor and is added only when it is not
                    // already this canvas's child, since WPF throws InvalidOperationException when
                    // an element that already has a parent is added.
                    canvas.Children.Add(_path);
                }

                // Marker paths exist only if HandleEnabled is true when Loaded runs, and the
                // start-point paths only if BiskEnabled is true as well. UpdateBiskMarkerRenderer
                // reads the same flags to decide which of them to update.
                if (this.HandleEnabled)
                {
                    // Rightside path
                    _path_right_1 = new Path();
                    // Markers get the same mouse handlers as the line, so clicking or dragging a
                    // marker acts on the whole annotation.
                    _path_right_1.MouseLeftButtonDown += new MouseButtonEventHandler(Element_MouseLeftButtonDown);
                    _path_right_1.MouseLeftButtonUp += new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
                    _path_right_1.MouseEnter += new MouseEventHandler(Element_MouseEnter);
                    _path_right_1.MouseLeave += new MouseEventHandler(Element_MouseLeave);
                    _path_right_1.StrokeThickness = this.GetLineWidth() * _currentZoom;
                    _path_right_1.Stroke = this.GetLineColor();
                    _path_right_1.Stroke = _path.Stroke;
                    _path_right_1.StrokeThickness = _path.StrokeThickness;
                    _pathfigure_right_1 = new PathFigure();
                    _pathfigure_right_1.StartPoint = new System.Windows.Point(0, 0);
                    _linesegment_right_1 = new LineSegment();
                    _linesegment_right_1.Point = new System.Windows.Point(0, 0);
                    _pathfigure_right_1.Segments.Add(_linesegment_right_1);
                    path_geometry = new PathGeometry();
                    path_geometry.Figures = new PathFigureCollection();
                    path_geometry.Figures.Add(_pathfigure_right_1);
                    _path_right_1.Data = path_geometry;
                    canvas.Children.Add(_path_right_1);

                    // Leftside path
                    _path_left_1 = new Path();
                    _path_left_1.MouseLeftButtonDown += new MouseButtonEventHandler(Element_MouseLeftButtonDown);
                    _path_left_1.MouseLeftButtonUp += new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
                    _path_left_1.MouseEnter += new MouseEventHandler(Element_MouseEnter);
                    _path_left_1.MouseLeave += new MouseEventHandler(Element_MouseLeave);
                    _path_left_1.StrokeThickness = this.GetLineWidth() * _currentZoom;
                    _path_left_1.Stroke = this.GetLineColor();
                    _path_left_1.Stroke = _path.Stroke;
                    _path_left_1.StrokeThickness = _path.StrokeThickness;
                    _pathfigure_left_1 = new PathFigure();
                    _pathfigure_left_1.StartPoint = new System.Windows.Point(0, 0);
                    _linesegment_left_1 = new LineSegment();
                    _linesegment_left_1.Point = new System.Windows.Point(0, 0);
                    _pathfigure_left_1.Segments.Add(_linesegment_left_1);
                    path_geometry = new PathGeometry();
                    path_geometry.Figures = new PathFigureCollection();
                    path_geometry.Figures.Add(_pathfigure_left_1);
                    _path_left_1.Data = path_geometry;
                    canvas.Children.Add(_path_left_1);

                    if (this.BiskEnabled)
                    {
                        // Rightside biskpath
                        _path_right_2 = new Path();
                        _path_right_2.MouseLeftButtonDown += new MouseButtonEventHandler(Element_MouseLeftButtonDown);
                        _path_right_2.MouseLeftButtonUp += new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
                        _path_right_2.MouseEnter += new MouseEventHandler(Element_MouseEnter);
                        _path_right_2.MouseLeave += new MouseEventHandler(Element_MouseLeave);
                        _path_right_2.StrokeThickness = this.GetLineWidth() * _currentZoom;
                        _path_right_2.Stroke = this.GetLineColor();
                        _path_right_2.Stroke = _path.Stroke;
                        _path_right_2.StrokeThickness = _path.StrokeThickness;
                        _pathfigure_right_2 = new PathFigure();
                        _pathfigure_right_2.StartPoint = new System.Windows.Point(0, 0);
                        _linesegment_right_2 = new LineSegment();
                        _linesegment_right_2.Point = new System.Windows.Point(0, 0);
                        _pathfigure_right_2.Segments.Add(_linesegment_right_2);
                        path_geometry = new PathGeometry();
                        path_geometry.Figures = new PathFigureCollection();
                        path_geometry.Figures.Add(_pathfigure_right_2);
                        _path_right_2.Data = path_geometry;
                        canvas.Children.Add(_path_right_2);

                        // Leftside biskpath
                        _path_left_2 = new Path();
                        _path_left_2.MouseLeftButtonDown += new MouseButtonEventHandler(Element_MouseLeftButtonDown);
                        _path_left_2.MouseLeftButtonUp += new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
                        _path_left_2.MouseEnter += new MouseEventHandler(Element_MouseEnter);
                        _path_left_2.MouseLeave += new MouseEventHandler(Element_MouseLeave);
                        _path_left_2.StrokeThickness = this.GetLineWidth() * _currentZoom;
                        _path_left_2.Stroke = this.GetLineColor();
                        _path_left_2.Stroke = _path.Stroke;
                        _path_left_2.StrokeThickness = _path.StrokeThickness;
                        _pathfigure_left_2 = new PathFigure();
                        _pathfigure_left_2.StartPoint = new System.Windows.Point(0, 0);
                        _linesegment_left_2 = new LineSegment();
                        _linesegment_left_2.Point = new System.Windows.Point(0, 0);
                        _pathfigure_left_2.Segments.Add(_linesegment_left_2);
                        path_geometry = new PathGeometry();
                        path_geometry.Figures = new PathFigureCollection();
                        path_geometry.Figures.Add(_pathfigure_left_2);
                        _path_left_2.Data = path_geometry;
                        canvas.Children.Add(_path_left_2);
                    }
                }

                // Thumbs are added last so they sit above the paths in this canvas's child order.
                AddThumbs(canvas);
            }
        }

        private void LineContainer_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloaded detaches the handlers through Dispose, and a later Loaded subscribes to the
            // parent again.
            this.Dispose();
        }

        #region MouseEvents - Impl.
        /// <summary>
        /// Defines the functionality that should take effect whenever the user clicks the annotation (or on one of its paths).
        /// </summary>
        /// <param name="sender">Sends the reference to the path that have been interacted with when firing the event.</param>
        /// <param name="mouseButtonEventArgs">Defines the event arguments.</param>
        private void Element_MouseLeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            // If the user clicks the annotation just once, the annotation must begin to track the mouse pointer and change its location
            // accordingly.

            if (mouseButtonEventArgs.ClickCount == 1)
            {
                // Before we starting working with the annotation, let the subscribers bring it into focus.
                if (AnnotationToBeFocusedOn != null)
                {
                    // Focus subscribers run before the thumbs are shown and the z-index is raised.
                    AnnotationToBeFocusedOn(this);
                }

                this.HideThumbControls(Visibility.Visible);

                // Bringing the annotation to the foreground
                ICAnnotationObjects.GLOBAL_Z_INDEX++;
                // GLOBAL_Z_INDEX is a static counter on ICAnnotationObjects, so each clicked
                // annotation lands above every one raised before it.
                Canvas.SetZIndex(canvas, ICAnnotationObjects.GLOBAL_Z_INDEX);

                if (AnnotationUpdated != null)
                {
                    AnnotationUpdated(this, this.Dimensions, this.Location);
                }

                // Showing the thumbs above has already set IsContainerEnabled to true, so a single
                // click always starts a move.
                if (this.IsContainerEnabled == true)
                {
                    // Enabling movement
                    _enableMove = true;

                    // Grabbing the current mouse pointer location
                    _currentMousePoint = mouseButtonEventArgs.GetPosition(_parentCanvas);
                }
                // Marking the click handled keeps handlers further along the route, such as the
                // parent canvas's, from treating it as their own click.
                mouseButtonEventArgs.Handled = true;
            }

            // If the user doubley clicks the annotation we must fire off the event handler
            // to allow further management of the structure from within the assocaited UserControl.
            if (mouseButtonEventArgs.ClickCount == 2)
            {
                // A double click raises AnnotationRemoved only, and the annotation does not remove
                // itself. The first click of the pair has already focused it, raised it and
                // started a move.
                if (AnnotationRemoved != null)
                {
                    AnnotationRemoved(this);
                }
            }
        }

        /// <summary>
        /// Defines the functionality that should take effect whenever the mouse pointer moves off its specific path.
        /// </summary>
        /// <param name="sender">Sends the reference to the path that have been interacted with when firing the event.</param>
        /// <param name="e">Defines the event arguments.</param>
        private void Element_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (sender as Shape).Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Defines the functionality that should take effect whenever the mouse pointer moves over its specific path.
        /// </summary>
        /// <param name="sender">Sends the reference to the path that have been interacted with when firing the event.</param>
        /// <param name="e">Defines the event arguments.</param>
        private void Element_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (sender as Shape).Cursor = Cursors.SizeAll;
        }

        /// <summary>
        /// Move the annotation when using the mouse and the move functionality is active.
        /// </summary>
        /// <param name="sender">Sends the reference of the object that has triggered the event.</param>
        /// <param name="e">Defines the event arguments provided with this event.</param>
        private void Element_MouseMovementTracker(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Both end points move by the pointer offset since the last event, in the parent
            // canvas's pixel space. _enableMove is set only by a single click while the container
            // is enabled. It is cleared by a button release on a path or on the parent, and by a
            // refused step below.
            if (_enableMove && this.IsContainerEnabled)
            {
                // Grabbing the current location of the mouse pointer
                System.Windows.Point p = e.GetPosition(_parentCanvas);

                // Calculating the offset against the last mouse pointer position
                double offsetX = p.X - _currentMousePoint.X;
                double offsetY = p.Y - _currentMousePoint.Y;

                // Updating the current mouse pointer position
                _currentMousePoint.X = p.X;
                _currentMousePoint.Y = p.Y;

                // The thumbs' canvas positions are read as the current points here, and the stored
                // points are then overwritten from the new positions.
                double tempWeightedX = Canvas.GetLeft(_Thumbs[0]) + offsetX;
                double tempWeightedY = Canvas.GetTop(_Thumbs[0]) + offsetY;

                // If the user tries to do drag the shape out of the possible boundary, ignore the request
                bool isValid = this.VerifyLocation(tempWeightedX, tempWeightedY)
                    && this.VerifyLocation(Canvas.GetLeft(_Thumbs[1]) + offsetX, Canvas.GetTop(_Thumbs[1]) + offsetY);

                // A step that would put the start or end point on or past the parent's edge ends the
                // drag. Moving resumes only after another click, not when the pointer comes back
                // inside.
                if (isValid == false)
                {
                    _enableMove = false;
                    return;
                }

                _startpoint.X = tempWeightedX;
                _startpoint.Y = tempWeightedY;

                Canvas.SetLeft(_Thumbs[0], tempWeightedX);
                Canvas.SetTop(_Thumbs[0], tempWeightedY);

                _pathfigure.StartPoint = new System.Windows.Point(tempWeightedX, tempWeightedY);

                tempWeightedX = Canvas.GetLeft(_Thumbs[1]) + offsetX;
                tempWeightedY = Canvas.GetTop(_Thumbs[1]) + offsetY;

                isValid = this.VerifyLocation(tempWeightedX, tempWeightedY);

                if (isValid == false)
                {
                    _enableMove = false;
                    return;
                }

                int metaDirtyBits = 1;

                _endpoint.Width = tempWeightedX;
                _endpoint.Height = tempWeightedY;

                Canvas.SetLeft(_Thumbs[1], tempWeightedX);
                Canvas.SetTop(_Thumbs[1], tempWeightedY);

                _linesegment.Point = new System.Windows.Point(tempWeightedX, tempWeightedY);
                // The markers follow the new end points, and subscribers receive the unzoomed
                // Location and Dimensions derived from them.
                this.UpdateBiskMarkerRenderer();

                if (metaDirtyBits != 0 && AnnotationUpdated != null)
                {
                    AnnotationUpdated(this, this.Dimensions, this.Location);
                }
            }
        }

        /// <summary>
        /// Defines the functionality that should take effect whenever the mouse button is released over a path.
        /// </summary>
        /// <param name="sender">Sends the object that has sent off this event.</param>
        /// <param name="e">Specific arguments provided by this event.</param>
        private void Element_ContainerMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release over a path ends the move and reports the final position. A release
            // elsewhere on the parent only ends the move, through Element_StopMoving.
            _enableMove = false;

            // Notify that the annotation has been placed
            if (AnnotationInPlace != null)
            {
                AnnotationInPlace(this);
            }
        }

        private void Element_StopMoving(object sender, MouseButtonEventArgs e)
        {
            _enableMove = false;
        }
        #endregion

        #region Dragging - Impl.
        /// <summary>
        /// Defines the functionality that should take effect whenever the mouse button is being held down and the movement has started. 
        /// </summary>
        /// <param name="sender">Sends the object that has sent off this event (i.e. - most likely a thumb).</param>
        /// <param name="e">Specific arguments provided by this event.</param>
        private void DragStartedFunctionality(object sender, DragStartedEventArgs e)
        {
        }

        /// <summary>
        /// Defines the functionality that should take effect whenever the mouse button is being continously depressed.
        /// </summary>
        /// <param name="sender">Sends the object that has sent off this event (i.e. - most likely a thumb).</param>
        /// <param name="e">Specific arguments provided by this event.</param>
        private void DragDeltaFunctionality(object sender, DragDeltaEventArgs e)
        {
            // When EnableAnnotationMove is false, the thumbs still show and still raise
            // AnnotationInPlace on completion, but neither end point moves.
            if (this.EnableAnnotationMove == false)
            {
                return;
            }

            DragDeltaForThumbing(sender, e);
        }

        /// <summary>
        /// Defines the functionality that should take effect whenever the user has completed the drag process.
        /// </summary>
        /// <param name="sender">Sends the object that has sent off this event (i.e. - most likely a thumb).</param>
        /// <param name="e">Specific arguments provided by this event.</param>
        private void DragCompletedFunctionality(object sender, DragCompletedEventArgs e)
        {
            if (AnnotationInPlace != null)
            {
                AnnotationInPlace(this);
            }
        }
        #endregion

        #region Convenience elements subcribable events.
        /// <summary>
        /// These fields change only through the Add and Remove methods below. Each one is null
        /// while it has no subscribers, which is why every raise checks it first.
        /// </summary>
        private ICLineAnnotationUpdatedEvent AnnotationUpdated;
        private ICLineAnnotationRemovedEvent AnnotationRemoved;
        private ICLineAnnotationFocusEvent AnnotationToBeFocusedOn;
        private ICLineAnnotationLocationSet AnnotationInPlace;

        internal void AddUpdatedAnnotationDelegate(ICLineAnnotationUpdatedEvent updAnn)
        {
            // This is a lock-free add. The new delegate is combined with the snapshot and
            // published only if the field still holds that snapshot. If another thread changed the
            // field in between, CompareExchange returns the newer value and the loop retries on
            // it. Delegate.Combine with a null snapshot returns the new delegate alone, so the
            // first subscriber needs no special case. Adding the same handler twice makes it run
            // twice.
            ICLineAnnotationUpdatedEvent internalUpdatedAnnDelegate =
                AnnotationUpdated;
            ICLineAnnotationUpdatedEvent newUpdatedAnnDelegate;

            do
            {
                // Grab run-time copy of the current delegates being subscribed
                newUpdatedAnnDelegate = internalUpdatedAnnDelegate;

                // Safe add of new delegate
                ICLineAnnotationUpdatedEvent combinedDelegates =
                    (ICLineAnnotationUpdatedEvent)Delegate.Combine(newUpdatedAnnDelegate, updAnn);

                // Atomic replacement of the run-time delegates
                internalUpdatedAnnDelegate =
                    Interlocked.CompareExchange<ICLineAnnotationUpdatedEvent>(
                    ref AnnotationUpdated, combinedDelegates, newUpdatedAnnDelegate);
            } while (internalUpdatedAnnDelegate != newUpdatedAnnDelegate);
        }

        internal void RemoveUpdatedAnnotationDelegate(ICLineAnnotationUpdatedEvent updAnn)
        {
            // This uses the same retry loop as the add. Delegate.Remove drops the last matching
            // occurrence and returns the list unchanged when the handler is not subscribed.
            // Removing the only handler leaves the field null.
            ICLineAnnotationUpdatedEvent internalUpdatedAnnDelegate =
                AnnotationUpdated;
            ICLineAnnotationUpdatedEvent newUpdatedAnnDelegate;

            do
            {
                // Grab a run-time copy of the current delegates being subscribed
                newUpdatedAnnDelegate = internalUpdatedAnnDelegate;

                // Safe removal of new delegate
                ICLineAnnotationUpdatedEvent combinedDelegates =
                    (ICLineAnnotationUpdatedEvent)Delegate.Remove(newUpdatedAnnDelegate, updAnn);

                // Atomic replacement of the run-time delgates
                internalUpdatedAnnDelegate =
                    Interlocked.CompareExchange<ICLineAnnotationUpdatedEvent>(
                    ref AnnotationUpdated, combinedDelegates, newUpdatedAnnDelegate
                    );
            } while (internalUpdatedAnnDelegate != newUpdatedAnnDelegate);
        }

        internal void AddRemoveAnnotationDelegate(ICLineAnnotationRemovedEvent remAnn)
        {
            // Same compare-and-swap pattern as AddUpdatedAnnotationDelegate.
            ICLineAnnotationRemovedEvent internalRemovedAnnDelegate =
                AnnotationRemoved;
            ICLineAnnotationRemovedEvent newRemovedAnnDelegate;

            do
            {
                // Grab run-time copy of the current delegates being subscribed
                newRemovedAnnDelegate = internalRemovedAnnDelegate;

                // Safe add of new delegate
                ICLineAnnotationRemovedEvent combinedDelegates =
                    (ICLineAnnotationRemovedEvent)Delegate.Combine(newRemovedAnnDelegate, remAnn);

                // Atomic replacement of the run-time delegates
                internalRemovedAnnDelegate =
                    Interlocked.CompareExchange<ICLineAnnotationRemovedEvent>(
                    ref AnnotationRemoved, combinedDelegates, newRemovedAnnDelegate);
            } while (internalRemovedAnnDelegate != newRemovedAnnDelegate);
        }

        internal void RemoveRemoveAnnotationDelegate(ICLineAnnotationRemovedEvent remAnn)
        {
            // Same compare-and-swap pattern as RemoveUpdatedAnnotationDelegate.
            ICLineAnnotationRemovedEvent internalRemovedAnnDelegate =
                AnnotationRemoved;
            ICLineAnnotationRemovedEvent newRemovedAnnDelegate;

            do
            {
                // Grab a run-time copy of the current delegates being subscribed
                newRemovedAnnDelegate = internalRemovedAnnDelegate;

                // Safe removal of new delegate
                ICLineAnnotationRemovedEvent combinedDelegates =
                    (ICLineAnnotationRemovedEvent)Delegate.Remove(newRemovedAnnDelegate, remAnn);

                // Atomic replacement of the run-time delgates
                internalRemovedAnnDelegate =
                    Interlocked.CompareExchange<ICLineAnnotationRemovedEvent>(
                    ref AnnotationRemoved, combinedDelegates, newRemovedAnnDelegate
                    );
            } while (internalRemovedAnnDelegate != newRemovedAnnDelegate);
        }

        internal void AddFocusAnnotationDelegate(ICLineAnnotationFocusEvent focAnn)
        {
            // Same compare-and-swap pattern as AddUpdatedAnnotationDelegate.
            ICLineAnnotationFocusEvent internalRemovedAnnDelegate =
                AnnotationToBeFocusedOn;
            ICLineAnnotationFocusEvent newRemovedAnnDelegate;

            do
            {
                // Grab run-time copy of the current delegates being subscribed
                newRemovedAnnDelegate = internalRemovedAnnDelegate;

                // Safe add of new delegate
                ICLineAnnotationFocusEvent combinedDelegates =
                    (ICLineAnnotationFocusEvent)Delegate.Combine(newRemovedAnnDelegate, focAnn);

                // Atomic replacement of the run-time delegates
                internalRemovedAnnDelegate =
                    Interlocked.CompareExchange<ICLineAnnotationFocusEvent>(
                    ref AnnotationToBeFocusedOn, combinedDelegates, newRemovedAnnDelegate);
            } while (internalRemovedAnnDelegate != newRemovedAnnDelegate);
        }

        internal void RemoveFocusAnnotationDelegate(ICLineAnnotationFocusEvent focAnn)
        {
            // Same compare-and-swap pattern as RemoveUpdatedAnnotationDelegate.
            ICLineAnnotationFocusEvent internalRemovedAnnDelegate =
                AnnotationToBeFocusedOn;
            ICLineAnnotationFocusEvent newRemovedAnnDelegate;

            do
            {
                // Grab a run-time copy of the current delegates being subscribed
                newRemovedAnnDelegate = internalRemovedAnnDelegate;

                // Safe removal of new delegate
                ICLineAnnotationFocusEvent combinedDelegates =
                    (ICLineAnnotationFocusEvent)Delegate.Remove(newRemovedAnnDelegate, focAnn);

                // Atomic replacement of the run-time delgates
                internalRemovedAnnDelegate =
                    Interlocked.CompareExchange<ICLineAnnotationFocusEvent>(
                    ref AnnotationToBeFocusedOn, combinedDelegates, newRemovedAnnDelegate
                    );
            } while (internalRemovedAnnDelegate != newRemovedAnnDelegate);
        }

        internal void AddSetLocationAnnotationDelegate(ICLineAnnotationLocationSet setAnn)
        {
            // Same compare-and-swap pattern as AddUpdatedAnnotationDelegate.
            ICLineAnnotationLocationSet internalSetAnnDelegate = AnnotationInPlace;
            ICLineAnnotationLocationSet newSetAnnDelegate;

            do
            {
                // Grab run-time copy of the current delegates being subscribed
                newSetAnnDelegate = internalSetAnnDelegate;

                // Safe add of new delegate
                ICLineAnnotationLocationSet combinedDelegates =
                    (ICLineAnnotationLocationSet)Delegate.Combine(newSetAnnDelegate, setAnn);

                // Atomic replacement of the run-time delegates
                internalSetAnnDelegate =
                    Interlocked.CompareExchange<ICLineAnnotationLocationSet>(
                    ref AnnotationInPlace, combinedDelegates, newSetAnnDelegate);
            } while (internalSetAnnDelegate != newSetAnnDelegate);
        }

        internal void RemoveSetLocationAnnotationDelegate(ICLineAnnotationLocationSet setAnn)
        {
            // Same compare-and-swap pattern as RemoveUpdatedAnnotationDelegate.
            ICLineAnnotationLocationSet internalSetAnnDelegate = AnnotationInPlace;
            ICLineAnnotationLocationSet newSetAnnDelegate;

            do
            {
                // Grab a run-time copy of the current delegates being subscribed
                newSetAnnDelegate = internalSetAnnDelegate;

                // Safe removal of new delegate
                ICLineAnnotationLocationSet combinedDelegates =
                    (ICLineAnnotationLocationSet)Delegate.Remove(newSetAnnDelegate, setAnn);

                // Atomic replacement of the run-time delgates
                internalSetAnnDelegate =
                    Interlocked.CompareExchange<ICLineAnnotationLocationSet>(
                    ref AnnotationInPlace, combinedDelegates, newSetAnnDelegate
                    );
            } while (internalSetAnnDelegate != newSetAnnDelegate);
        }
        #endregion

        #region IC Convenience functions for annotation
        private void AddThumbs(Canvas c)
        {
            // Thumbs from an earlier Loaded are taken off the canvas before new ones are created.
            foreach (Thumb oldThumb in _Thumbs)
            {
                c.Children.Remove(oldThumb);
            }
            _Thumbs.Clear();

            // Grabbing the start point
            double offsetFromLeft = this._startpoint.X;
            // The thumbs are placed at the stored zoomed points, so the Location and Dimensions
            // set before Loaded decide where the line first appears.
            double offsetFromTop = this._startpoint.Y;

            // Normal Thumb
            var thumb = CreateThumb(12, 12, Cursors.Arrow, new Thickness(-6, -6, 0, 0), 0);
            // The start thumb goes in at index 0 and the end thumb at index 1. The move tracker
            // and RefreshLocation index _Thumbs by those positions, and the Tag values match them.
            // A margin of -6 on a 12 x 12 thumb centres it on the point given by SetLeft and
            // SetTop.
            _Thumbs.Add(thumb);

            // Setting it's absolute visual point location within the canvas
            Canvas.SetLeft(thumb, offsetFromLeft);
            Canvas.SetTop(thumb, offsetFromTop);

            // Aligning the start point of the line with the thumb
            _pathfigure.StartPoint = new System.Windows.Point(offsetFromLeft, offsetFromTop);

            c.Children.Add(_Thumbs[0]);

            // Grabbing the end point
            offsetFromLeft = this._endpoint.Width;
            offsetFromTop = this._endpoint.Height;

            // Normal Thumb
            thumb = CreateThumb(12, 12, Cursors.Arrow, new Thickness(-6, -6, 0, 0), 1);
            _Thumbs.Add(thumb);

            // Setting it's absolute visual point location within the canvas
            Canvas.SetLeft(thumb, offsetFromLeft);
            Canvas.SetTop(thumb, offsetFromTop);

            // Aligning the end point of the line with the thumb
            _linesegment.Point = new System.Windows.Point(offsetFromLeft, offsetFromTop);
            c.Children.Add(_Thumbs[1]);

            this.UpdateBiskMarkerRenderer();
        }

        private void DragDeltaForThumbing(object sender, DragDeltaEventArgs e)
        {
            // The thumbs are used to manually define the start and end points of the line.

            Thumb t = sender as Thumb;

            bool isAnythingChanged = false;

            double tempWeightedX = 0, tempWeightedY = 0;

            // Tag holds the boxed int given by CreateThumb: 0 for the start thumb and 1 for the
            // end thumb. Any other Tag type would make this unboxing throw.
            switch ((int)t.Tag)
            {
                // Both axis checks test the combined candidate point, so if either coordinate
                // would leave the parent, neither axis is applied. An axis with zero change is
                // skipped, and its candidate coordinate then equals the current one.
                case 0:

                    // Moving the start point of data (i.e. - 'L a,b').
                    tempWeightedY = Canvas.GetTop(t) + e.VerticalChange;
                    tempWeightedX = Canvas.GetLeft(t) + e.HorizontalChange;

                    // Since the local values are correct (we are not out of bounds), we are setting them now
                    if (e.VerticalChange != 0 && this.VerifyLocation(tempWeightedX, tempWeightedY))
                    {
                        isAnythingChanged = true;
                        _startpoint.Y = tempWeightedY;
                        Canvas.SetTop(t, tempWeightedY);
                    }

                    // If there is a movement on the X plane, reset them now
                    if (e.HorizontalChange != 0 && this.VerifyLocation(tempWeightedX, tempWeightedY))
                    {
                        isAnythingChanged = true;
                        _startpoint.X = tempWeightedX;
                        Canvas.SetLeft(t, tempWeightedX);
                    }

                    // Only move the start point of the line if one of the If statements above evaluated to TRUE.
                    if (isAnythingChanged == true)
                    {
                        _pathfigure.StartPoint = new System.Windows.Point(tempWeightedX, tempWeightedY);
                    }
                    break;
                case 1:
                    // Handling any potential movement on the Y (i.e. - the end point of the figure segment in the RHS of data (i.e. - L s,e'))
                    tempWeightedY = Canvas.GetTop(t) + e.VerticalChange;

                    // Handling any potential movement along the X
                    tempWeightedX = Canvas.GetLeft(t) + e.HorizontalChange;

                    // Since the local values are correct (we are not out of bounds), we are setting them now
                    if (e.VerticalChange != 0 && this.VerifyLocation(tempWeightedX, tempWeightedY))
                    {
                        isAnythingChanged = true;
                        _endpoint.Height = tempWeightedY;
                        Canvas.SetTop(t, tempWeightedY);
                    }

                    // If there is a movement on the X plane, reset them now
                    if (e.HorizontalChange != 0 && this.VerifyLocation(tempWeightedX, tempWeightedY))
                    {
                        isAnythingChanged = true;
                        _endpoint.Width = tempWeightedX;
                        Canvas.SetLeft(t, tempWeightedX);
                    }

                    // Only move the end point of the line if one of the If statements above evaluated to TRUE.
                    if (isAnythingChanged == true)
                    {
                        _linesegment.Point = new System.Windows.Point(tempWeightedX, tempWeightedY);
                    }
                    break;
            }

            // Re-render the marker on the screen, if they have been moved
            this.UpdateBiskMarkerRenderer();

            // If there are any updates, notify the subscribers.
            if (isAnythingChanged == true && AnnotationUpdated != null)
            {
                AnnotationUpdated(this, this.Dimensions, this.Location);
            }
        }

        // Creates a thumb control, with a specific UI UX, so that the user can interact with it.
        private Thumb CreateThumb(double? height, double? width, Cursor c, Thickness t, int identifier)
        {
            // For more, see http://msdn.microsoft.com/en-us/library/system.windows.controls.primitives.thumb.aspx
            Thumb th = new Thumb();

            // A null height or width leaves the Thumb's default size.
            if (height != null)
                th.Height = Convert.ToDouble(height);

            if (width != null)
                th.Width = Convert.ToDouble(width);

            th.Margin = t;
            th.Cursor = c;
            th.DragStarted += new DragStartedEventHandler(DragStartedFunctionality);
            th.DragDelta += new DragDeltaEventHandler(DragDeltaFunctionality);
            th.DragCompleted += new DragCompletedEventHandler(DragCompletedFunctionality);
            th.Tag = identifier;

            // Setting this thumb control's visibility
            if (_isContainerEnabled == true)
            {
                // Initial visibility follows the enabled flag, so thumbs created while the
                // container is disabled stay collapsed until IsContainerEnabled is set to true.
                th.Visibility = Visibility.Visible;
            }
            else
            {
                th.Visibility = Visibility.Collapsed;
            }

            return th;
        }

        private void HideThumbControls(Visibility v)
        {
            foreach (Thumb t in _Thumbs)
            {
                // We have to alter the visibility properties one at a time.
                t.Visibility = v;
            }

            // Any value other than Collapsed, including Hidden, marks the container enabled. This
            // method is the only place the flag is written, so IsContainerEnabled always matches
            // the last visibility applied.
            if (v == Visibility.Collapsed)
            {
                _isContainerEnabled = false;
            }
            else
            {
                _isContainerEnabled = true;
            }
        }

        /// <summary>
        /// Verifies the new proposed location within the visible canvas. 
        /// </summary>
        /// <param name="newX">Sends in the proposed X location.</param>
        /// <param name="newY">Sends in the proposed Y location.</param>
        /// <returns>True if the location lies within the parent canvas.</returns>
        private bool VerifyLocation(double newX, double newY)
        {
            // Location cannot be negative
            if (newX <= 0 || newY <= 0)
            {
                // The bounds are strict. With an 800 x 600 parent, x must lie in (0, 800) and y in
                // (0, 600), so a point exactly on an edge is refused. Before layout the parent's
                // ActualWidth and ActualHeight are 0, and every point is refused.
                return false;
            }

            // Can't be outside the right hand size of the canvas window
            if (newX >= _parentCanvas.ActualWidth)
            {
                return false;
            }

            // We can't be outside the bottom of the canvas window
            if (newY >= _parentCanvas.ActualHeight)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the rotation of the bisk maker.
        /// </summary>
        private void UpdateBiskMarkerRenderer()
        {
            if (this.HandleEnabled == false)
            {
                return;
            }

            // Calculating the end point's bearing angle, and the horizon against the point.
            // @see http://msdn.microsoft.com/en-us/library/system.math.atan2.aspx for further info.

            double bearingFromBaseLine =
                (Math.Atan2(_endpoint.Height - _startpoint.Y, _endpoint.Width - _startpoint.X) * 180 / Math.PI);

            // Making the left line behind the right end point
            bearingFromBaseLine = bearingFromBaseLine + 245;

            // Atan2 returns degrees in (-180, 180], so adding 245 gives a value in (65, 425], and
            // one subtraction of 360 brings it into (0, 360]. Each marker is drawn pointing
            // straight up from the end point, and a RotateTransform angle turns it clockwise on
            // screen. A line pointing right gives 0 + 245 = 245 here and 295 for the second
            // stroke. Those sit 25 degrees either side of 270, which is straight back along the
            // line, so the two strokes form an arrow head.
            if (bearingFromBaseLine > 360)
            {
                bearingFromBaseLine = bearingFromBaseLine - 360;
            }

            // Setting the new location of the biskmarker to be right 50 degrees behind the bearing angle.
            double offsetFromBaseLine = bearingFromBaseLine + 50;

            // Adding 50 to a value in (0, 360] gives (50, 410], so the same single wrap keeps the
            // second angle within (0, 360].
            if (offsetFromBaseLine > 360)
            {
                offsetFromBaseLine = offsetFromBaseLine - 360;
            }

            // Resetting the height of the bisk maker markers.
            // (Since the size of the marker are restricted, on default to 50 pixles, we are going to
            // check the overall size of the Canvas, and we are setting the size of the markers as a 
            // percentage of the overall size of the underlying image).

            double calHeight = this._parentCanvas.ActualHeight / _currentZoom;
            // Marker length follows the larger side of the parent canvas in unzoomed pixels, at 50
            // per 1000. A 2000 x 1000 canvas at zoom 2 is 1000 x 500 unzoomed, so highest becomes
            // 1.0, lineLength 50, and the strokes below are 50 * 2 = 100 canvas pixels long. A
            // zoom of 0 turns these values into infinity or NaN, and Convert.ToInt32 below then
            // throws OverflowException.
            double calWidth = this._parentCanvas.ActualWidth / _currentZoom;
            double highest = calWidth > calHeight ? calWidth : calHeight;
            highest = highest / 1000;

            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even one. A
            // larger side of 9 unzoomed pixels gives 0.45 and a length of 0.
            int lineLength = Convert.ToInt32(50 * highest);

            // Setting the markers at the end point
            _pathfigure_right_1.StartPoint = new System.Windows.Point(_endpoint.Width, _endpoint.Height - (lineLength * _currentZoom));
            // Both end-point strokes start as the same vertical segment, lineLength * zoom canvas
            // pixels long, ending at the end point. Only the rotations below tell them apart.
            _pathfigure_left_1.StartPoint = new System.Windows.Point(_endpoint.Width, _endpoint.Height - (lineLength * _currentZoom));
            _linesegment_right_1.Point = new System.Windows.Point(_endpoint.Width, _endpoint.Height);
            _linesegment_left_1.Point = new System.Windows.Point(_endpoint.Width, _endpoint.Height);

            // Rotating about the end point keeps each stroke anchored at the line's end while it
            // swings to its angle.
            RotateTransform r = new RotateTransform();
            r.Angle = bearingFromBaseLine;
            r.CenterX = _endpoint.Width;
            r.CenterY = _endpoint.Height;
            _path_right_1.RenderTransform = r;

            r = new RotateTransform();
            r.Angle = offsetFromBaseLine;
            r.CenterX = _endpoint.Width;
            r.CenterY = _endpoint.Height;
            _path_left_1.RenderTransform = r;

            // Procesing the start point's bearing angle against the end point.
            if (this.BiskEnabled == true)
            {
                // A perfectly horizontal or vertical line leaves the start-point markers as they
                // were last drawn. Their geometry and transforms are refreshed only for sloped
                // lines.
                if ((_endpoint.Width - _startpoint.X) == 0)
                {
                    return;
                }

                if ((_endpoint.Height - _startpoint.Y) == 0)
                {
                    return;
                }

                double calculatedY = (Math.Atan2(_endpoint.Width - _startpoint.X, _endpoint.Height - _startpoint.Y) * 180 / Math.PI);
                calculatedY = calculatedY + 155;

                if (calculatedY > 360)
                {
                    calculatedY = calculatedY - 360;
                }

                // Setting the new location of the biskmarker to be right 50 degrees behind the bearing angle.
                double offsetedCalculatedY = calculatedY + 50;

                if (offsetedCalculatedY > 360)
                {
                    offsetedCalculatedY = offsetedCalculatedY - 360;
                }

                _pathfigure_right_2.StartPoint = new System.Windows.Point(_startpoint.X, _startpoint.Y - (lineLength * _currentZoom));
                _pathfigure_left_2.StartPoint = new System.Windows.Point(_startpoint.X, _startpoint.Y - (lineLength * _currentZoom));
                _linesegment_right_2.Point = new System.Windows.Point(_startpoint.X, _startpoint.Y);
                _linesegment_left_2.Point = new System.Windows.Point(_startpoint.X, _startpoint.Y);

                r = new RotateTransform();
                // The arguments to Atan2 are swapped above (dx first), so that angle is measured
                // from the Y axis. Adding 155 and negating turns it into a clockwise screen angle
                // 25 degrees past the direction from the start point to the end point; the second
                // stroke lands 25 degrees short of it. For a line running right and slightly down
                // (dx 100, dy 1), Atan2 gives about 89.4. The angles then become about -244.4 and
                // -294.4, that is 115.6 and 65.6 degrees clockwise from up, either side of the
                // line's own direction of about 90.6.
                r.Angle = calculatedY * -1; // Reverse swinging
                r.CenterX = _startpoint.X;
                r.CenterY = _startpoint.Y;
                _path_right_2.RenderTransform = r;

                r = new RotateTransform();
                r.Angle = offsetedCalculatedY * -1; // Reverse swinging
                r.CenterX = _startpoint.X;
                r.CenterY = _startpoint.Y;
                _path_left_2.RenderTransform = r;
            }
        }

        /// <summary>
        /// Moves the thumbs and the line to the current start and end points.
        /// </summary>
        internal void RefreshLocation()
        {
            // Before Loaded there are no thumbs or path figures, so this does nothing. Call it
            // after changing Location or Dimensions to move the drawn line; it uses the stored
            // zoomed points directly.
            if (_Thumbs.Count > 0)
            {
                Canvas.SetLeft(_Thumbs[0], _startpoint.X);
                Canvas.SetTop(_Thumbs[0], _startpoint.Y);
                _pathfigure.StartPoint = new System.Windows.Point(_startpoint.X, _startpoint.Y);

                Canvas.SetLeft(_Thumbs[1], _endpoint.Width);
                Canvas.SetTop(_Thumbs[1], _endpoint.Height);
                _linesegment.Point = new System.Windows.Point(_endpoint.Width, _endpoint.Height);

                this.UpdateBiskMarkerRenderer();
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Dispose the graphics element by removing its event handlers.
        /// </summary>
        public void Dispose()
        {
            if (_parentCanvas != null)
            {
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method.
                _parentCanvas.MouseMove -= new MouseEventHandler(Element_MouseMovementTracker);
                _parentCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(Element_StopMoving);
            }

            // Remove event handlers
            if (_path != null)
            {
                _path.MouseLeftButtonDown -= new MouseButtonEventHandler(Element_MouseLeftButtonDown);
                _path.MouseLeftButtonUp -= new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
                _path.MouseEnter -= new MouseEventHandler(Element_MouseEnter);
                _path.MouseLeave -= new MouseEventHandler(Element_MouseLeave);
            }

            if (_path_right_1 != null)
            {
                _path_right_1.MouseLeftButtonDown -= new MouseButtonEventHandler(Element_MouseLeftButtonDown);
                _path_right_1.MouseLeftButtonUp -= new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
                _path_right_1.MouseEnter -= new MouseEventHandler(Element_MouseEnter);
                _path_right_1.MouseLeave -= new MouseEventHandler(Element_MouseLeave);
            }

            if (_path_left_1 != null)
            {
                _path_left_1.MouseLeftButtonDown -= new MouseButtonEventHandler(Element_MouseLeftButtonDown);
                _path_left_1.MouseLeftButtonUp -= new MouseButtonEventHandler(Element_ContainerMouseLeftButtonUp);
                _path_left_1.MouseEnter -= new MouseEventHandler(Element_MouseEnter);
                _path_left_1.MouseLeave -= new MouseEventHandler(Element_MouseLeave);
            }
        }
        #endregion
    }
}
