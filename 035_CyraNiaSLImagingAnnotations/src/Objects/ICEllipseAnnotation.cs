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
            private AnnotationContainer _container;

            internal override event ICAnnotationObject.CSelected _eSelected;
            internal override event ICAnnotationObject.COffset _eOffset;
            internal override event ICAnnotationObject.CWidthAndHeight _eWidthAndHeight;
            internal override event ICAnnotationObject.CRemove _eRemove;

            /// <summary>
            /// Rebuilds the visual from scratch on every call. A hidden annotation adds nothing to
            /// the canvas and leaves any earlier container as it was.
            /// </summary>
            internal override void xVisibleCreateContainer(Canvas canvas, double zoom, bool forSave)
            {
                if (!IsVisible)
                    return;
                // Detach the old container's handlers before dropping it, so a discarded container
                // can no longer raise select, move, resize or remove for this annotation.
                if (_container != null)
                {
                    _container.ClickSelectColumn -= oHandleSelect;
                    _container.DoubleClickAndOffset -= oHandleOffset;
                    _container.DoubleClickAndWidthAndHeight -= oHandleWidthAndHeight;
                    _container.MouseDoubleClick -= oHandleDoubleClick;
                    _container.Panel.Children.Clear();
                    _container = null;
                }
                _container = new AnnotationContainer();
                _container.ClickSelectColumn += new AnnotationContainer.Select(oHandleSelect);
                _container.DoubleClickAndOffset += new AnnotationContainer.Offset(oHandleOffset);
                _container.DoubleClickAndWidthAndHeight += new AnnotationContainer.WidthAndHeight(oHandleWidthAndHeight);
                _container.MouseDoubleClick += new AnnotationContainer.DblDlick(oHandleDoubleClick);

                // Runs after this class's own handlers are wired, so any handlers the base
                // attaches are added after them.
                xCreateContainerEvent(_container);
                //create ellipse shape
                Ellipse ellipse = new Ellipse();
                // With fill off the ellipse is painted transparent rather than left without a
                // brush. Only the outline shows, and the interior stays see-through.
                Color color = FillColor;
                if (Fill)
                    color.A = FillTransparency;
                else
                    color = Colors.Transparent;
                ellipse.Fill = new SolidColorBrush(color);
                ellipse.StrokeThickness = LineWidth;
                ellipse.Stroke = new SolidColorBrush(LineColor);

                // The container sits behind the shape with a zero border and transparent brushes,
                // so only the ellipse itself is visible.
                _container.IsProtected = IsProtected;
                _container.ToolTip = ToolTip;
                _container.IsSelected = IsSelected;
                _container.Zoom = zoom;
                _container.Size = new ICSize(Width, Height);
                _container.Rotate = xGetRotate();
                _container.Thickness = 0;
                _container.Background = new SolidColorBrush(Colors.Transparent);
                _container.Foreground = new SolidColorBrush(Colors.Transparent);
                _container.ToolMode = (AnnotationContainer.Mode)xGetToolMode();
                // A locked annotation gets a disabled container, so it ignores pointer input.
                _container.IsEnabled = !xIsLocked();
                _container.Panel.Children.Add(ellipse);
                // The tag lets code that only holds the canvas element find the annotation that
                // owns it.
                _container.Container.Tag = this;
                // For saving, the element returned by ForSave is added to the canvas instead of
                // the interactive container.
                if (!forSave)
                    canvas.Children.Add(_container.Container);
                else
                    canvas.Children.Add(_container.ForSave());
                xSetChange(true);
            }
            /// <summary>
            /// Pushes size, rotation and tooltip to the existing container. It does nothing until
            /// the container has been created.
            /// </summary>
            internal override void xUpdateContainer()
            {
                if (_container != null)
                {
                    _container.Size = new ICSize(Width, Height);
                    _container.Rotate = xGetRotate();
                    _container.ToolTip = ToolTip;
                    _container.Refresh();
                }
            }
            internal override void xLoadFromStreamT() { }

            /// <summary>
            /// Raises the selected event only when the selection state changes, so repeated clicks
            /// on a selected annotation stay silent.
            /// </summary>
            private void oHandleSelect(AnnotationContainer container)
            {
                if (!IsSelected)
                {
                    xSetSelected(true);
                    if (_eSelected != null)
                        _eSelected(this);
                }
            }
            private void oHandleWidthAndHeight(AnnotationContainer container)
            {
                if (_eWidthAndHeight != null)
                    _eWidthAndHeight(this);
            }
            /// <summary>
            /// Location and offset are stored before listeners are notified, so handlers see the
            /// new position.
            /// </summary>
            private void oHandleOffset(AnnotationContainer container, ICSize offset, System.Windows.Point location)
            {
                xSetLocation(location);
                xSetOffset(offset);
                if (_eOffset != null)
                    _eOffset(this, location, offset);
            }
            /// <summary>
            /// A double click asks listeners to remove the annotation. This class does not remove
            /// anything itself.
            /// </summary>
            private void oHandleDoubleClick(AnnotationContainer container)
            {
                if (_eRemove != null)
                    _eRemove(this);
            }
        }
    }
