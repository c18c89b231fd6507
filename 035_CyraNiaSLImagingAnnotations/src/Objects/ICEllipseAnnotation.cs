    /*
     * Shows an ellipse annotation on a canvas by placing an Ellipse shape inside an
     * AnnotationContainer, and passes that container's mouse and drag events on to listeners
     * registered through the AddHandler overloads. Draw builds a new container on every call,
     * after unhooking the events of any previous one. UpdateCollectionStrings only refreshes size,
     * rotation and tooltip on a container that already exists, so it has no effect until Draw has
     * run on a visible annotation. During a drag, the new position and size are written into the
     * annotation before listeners are called.
     */
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows;
    using CyraNia.SL.Utilities;

    namespace CyraNia.SL.Imaging.Annotations.Objects
    {
        /// <summary>
        /// The annotaion object for drawing an elipse.
        /// </summary>
        public class ICEllipseAnnotation : ICShapeAnnotation
        {
            /// <summary>
            /// Holds the container from the most recent Draw. It is null until Draw runs while the
            /// annotation is visible, and it is replaced on each later Draw.
            /// </summary>
            private AnnotationContainer _container;

            /// <summary>
            /// These listener chains are filled by the AddHandler overloads. Each stays null until
            /// a handler is added, which is why every relay method below checks for null before
            /// invoking.
            /// </summary>
            private ICAnnotationObject.MouseDownDelegate _eSelected;
            private ICAnnotationObject.SizeUpdateReqDelegate _eOffset;
            private ICAnnotationObject.MouseUpDelegate _eWidthAndHeight;
            private ICAnnotationObject.MouseMoveDelegate _eRemove;

            /// <summary>
            /// A new annotation holds a new ICEllipseAnnotation as its data.
            /// </summary>
            public ICEllipseAnnotation()
            {
                // The data object is the CyraNia.Imaging.Annotations.Objects class of the same
                // name, which is a different type from this one.
                BaseItem = new CyraNia.Imaging.Annotations.Objects.ICEllipseAnnotation();
                SetAnnotationObjectType(AnnotationType.EllipseAnnotation);
            }

            // The drawn container's notices: press, move or resize, release, double click.
            internal override void AddHandler(ICAnnotationObject.MouseDownDelegate fn) { _eSelected += fn; }
            internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate fn) { _eSelected -= fn; }
            /// <summary>
            /// Delegates combine, so adding the same handler twice makes it run twice, and each
            /// RemoveHandler call takes off one copy.
            /// </summary>
            internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { _eOffset += fn; }
            internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { _eOffset -= fn; }
            internal override void AddHandler(ICAnnotationObject.MouseUpDelegate fn) { _eWidthAndHeight += fn; }
            internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate fn) { _eWidthAndHeight -= fn; }
            internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate fn) { _eRemove += fn; }
            internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate fn) { _eRemove -= fn; }

            internal override void Draw(Canvas canvas, double zoom, bool forSave) { xVisibleCreateContainer(canvas, zoom, forSave); }
            internal override void UpdateCollectionStrings() { xUpdateContainer(); }
            internal override void OnBaseItemChanged() { xLoadFromStreamT(); }

            internal void xVisibleCreateContainer(Canvas canvas, double zoom, bool forSave)
            {
                // A hidden annotation returns here before anything is touched, so a container from
                // an earlier Draw stays as it was and SetSettingInitialized is not called.
                if (!IsVisible)
                    return;
                // The old handlers are unhooked before the reference is dropped, so events from
                // the old container can no longer reach this annotation. Clearing ContentGrid
                // detaches the old Ellipse.
                if (_container != null)
                {
                    _container.MouseLeftButtonDown -= oHandleSelect;
                    _container.DragDeltaMoveChanged -= oHandleOffset;
                    _container.DragCompleted -= oHandleWidthAndHeight;
                    _container.DblClicked -= oHandleDoubleClick;
                    _container.ContentGrid.Children.Clear();
                    _container = null;
                }
                // Each Draw subscribes exactly once to each of the new container's four events.
                _container = new AnnotationContainer();
                _container.MouseLeftButtonDown += new AnnotationContainer.AnnotationDelegate(oHandleSelect);
                _container.DragDeltaMoveChanged += new AnnotationContainer.AnnotationMoveHandler(oHandleOffset);
                _container.DragCompleted += new AnnotationContainer.AnnotationDragCompletedHandler(oHandleWidthAndHeight);
                _container.DblClicked += new AnnotationContainer.AnnotationDoubleClickHandler(oHandleDoubleClick);

                SetItemTag(_container);
                //create ellipse shape
                Ellipse ellipse = new Ellipse();
                // For example, with Fill true, FillColor (R,G,B,255) and FillTransparency 128, the
                // ellipse is painted with alpha 128. With Fill false, the fill is fully
                // transparent whatever FillColor holds.
                Color color = FillColor;
                if (Fill)
                    color.A = FillTransparency;
                else
                    color = Colors.Transparent;
                ellipse.Fill = new SolidColorBrush(color);
                ellipse.StrokeThickness = LineWidth;
                ellipse.Stroke = new SolidColorBrush(LineColor);

                // A protected annotation gets a container that is locked, not resizable and
                // disabled.
                _container.Locked = IsProtected;
                _container.ToolTipText = ToolTip;
                _container.ShowControlParts = IsSelected;
                _container.ZoomFactor = zoom;
                _container.Position = GetPosition();
                _container.ViewableSize = new ICSize(Width, Height);
                _container.Rotation = GetAnnotationRotation();
                // The container has no border and transparent brushes, so only the ellipse's own
                // fill and stroke are visible.
                _container.BorderWidth = 0;
                _container.FillBrush = new SolidColorBrush(Colors.Transparent);
                _container.OutlineBrush = new SolidColorBrush(Colors.Transparent);
                _container.Resizable = !IsProtected;
                _container.IsEnabled = !IsProtected;
                _container.ContentGrid.Children.Add(ellipse);
                // The Tag lets code that holds only the visual element find its way back to this
                // annotation.
                _container.Container.Tag = this;
                if (!forSave)
                    canvas.Children.Add(_container.Container);
                else
                    canvas.Children.Add(_container.Container);
                // UpdatePosition is called after every setting is applied and the container is on
                // the canvas.
                _container.UpdatePosition();
                SetSettingInitialized(true);
            }
            internal void xUpdateContainer()
            {
                if (_container != null)
                {
                    // Only size, rotation and tooltip are refreshed here. A change to colours,
                    // line width or protection appears only after the next Draw.
                    _container.ViewableSize = new ICSize(Width, Height);
                    _container.Rotation = GetAnnotationRotation();
                    _container.ToolTipText = ToolTip;
                    _container.UpdatePosition();
                }
            }
            internal void xLoadFromStreamT() { }

            private void oHandleSelect(AnnotationContainer container)
            {
                // Selection is reported only when it changes, so a click on an annotation that is
                // already selected raises nothing.
                if (!IsSelected)
                {
                    SetIsSelected(true);
                    if (_eSelected != null)
                        _eSelected(this);
                }
            }
            private void oHandleWidthAndHeight(AnnotationContainer container)
            {
                if (_eWidthAndHeight != null)
                    _eWidthAndHeight(this);
            }
            private void oHandleOffset(AnnotationContainer container, ICSize offset, System.Windows.Point location)
            {
                // Position and size are stored first, so listeners that read them see the values
                // from the drag.
                SetPosition(location);
                SetSize(offset);
                if (_eOffset != null)
                    _eOffset(this, location, offset);
            }
            private void oHandleDoubleClick(AnnotationContainer container)
            {
                // A double click is forwarded to the chain registered through the
                // MouseMoveDelegate overload.
                if (_eRemove != null)
                    _eRemove(this);
            }
        }
    }
