/*
 * Draws an ellipse annotation on a WPF Canvas by placing an Ellipse inside a new
 * AnnotationContainer, and passes the container's select, move, resize and delete notifications on
 * as this annotation's own events. Each visible render unhooks and empties the previous container
 * before building a new one, so only one container sends events to this instance at a time. The
 * refresh method pushes the current size, position and tooltip into the existing container without
 * rebuilding it. When the container is resized, the point and size go back into the annotation
 * before SizeChanged is raised.
 */
namespace CyraNia.WPF.Imaging.Annotations.Objects {
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using CyraNia.Imaging;

    public class ICEllipseAnnotation: ICShapeAnnotation {
        /// <summary>
        /// Container for the current ellipse; null until the first visible render and replaced by
        /// every later visible render.
        /// </summary>
        AnnotationContainer _container;

        internal override event ICAnnotationObject.af Selected;
        internal override event ICAnnotationObject.SizeChangedEventHandler SizeChanged;
        internal override event ICAnnotationObject.MovedEventHandler Moved;
        internal override event ICAnnotationObject.ae Deleted;

        internal override void __n790aa4d503cc920c6307c03e(Canvas canvas, double zIndex) {
            // A hidden annotation returns here before anything is touched, so an earlier container
            // and its handlers stay in place.
            if (!IsVisible)
                return;
            // Unhook the old container so its events can no longer reach this instance once it is
            // replaced.
            if (null != _container) {
                _container.Moved -= OnContainerMoved;
                _container.Selected -= OnContainerSelected;
                _container.SizeChanged -= OnContainerSizeChanged;
                _container.Deleted -= OnContainerDeleted;
                _container.Canvas.Children.Clear();
                _container = null;
            }

            _container = new AnnotationContainer();

            _container.Selected += OnContainerSelected;
            _container.Moved += OnContainerMoved;
            _container.SizeChanged += OnContainerSizeChanged;
            _container.Deleted += OnContainerDeleted;

            this.__n790aa4d503cc920c6307c03e((object)_container);

            Ellipse ellipse = new Ellipse();
            Color c = this.FillColor;

            // When filling, the fill colour keeps its RGB and takes its alpha from
            // FillTransparency, so a value of 128 gives a half-opaque fill; otherwise the fill is
            // fully transparent.
            if (this.Fill) {
                c.A = this.FillTransparency;
            } else
                c = Colors.Transparent;

            ellipse.Fill = new SolidColorBrush(c);
            ellipse.StrokeThickness = this.LineWidth;
            ellipse.Stroke = new SolidColorBrush(this.LineColor);

            _container.IsProtected = this.IsProtected;
            _container.ToolTip = this.ToolTip;
            _container.IsContainerEnabled = IsSelected;
            _container.ZIndex = zIndex;
            _container.SizeImage = new ICSize(this.Width, this.Height);
            _container.PositionAnnotation = this.__na883b9eff0a690fd6422a984();
            // The container's own outline and knobs are drawn with transparent brushes, so only
            // the ellipse's stroke is visible.
            _container.LineWidth = 0;
            _container.LineKnobBrush = new SolidColorBrush(Colors.Transparent);
            _container.ContainerKnobBrush = new SolidColorBrush(Colors.Transparent);
            _container.ContainerMinimumSize = (AnnotationContainer.ab)__nf452a52f192428ece66dab06();
            _container.ContainerCanSizeChanged = !__nbbb12196c029806a98d33338();

            _container.Canvas.Children.Add(ellipse);
            _container.Container.Tag = this;
            canvas.Children.Add(_container.Container);
            this.__n85f3388168b68b68dccb372b(true);
        }

        /// <summary>
        /// Does nothing until a visible render has created a container.
        /// </summary>
        internal override void __nb31477010b0f53e7214707bb() {
            if (null != _container) {
                _container.SizeImage = new ICSize(this.Width, Height);
                _container.PositionAnnotation = this.__na883b9eff0a690fd6422a984();
                _container.ToolTip = this.ToolTip;
                _container.ResetContainer();
            }
        }

        internal override void __na586bda54b904d60cb025fbf() {
        }

        internal override void __n790aa4d503cc920c6307c03e(Canvas canvas) { }

        void OnContainerSelected(AnnotationContainer sender) {
            // Only the change from unselected to selected raises Selected; further container
            // selections while already selected are ignored.
            if (!IsSelected) {
                en(true);

                if (null != Selected)
                    Selected(this);
            }
        }

        void OnContainerMoved(AnnotationContainer sender) {
            if (null != Moved)
                Moved(this);
        }

        void OnContainerSizeChanged(AnnotationContainer sender, ICSize size, Point point) {
            // The point and size are handed to this annotation before SizeChanged fires, so
            // handlers run after that update.
            this.__nd14694db06c872a4ee2b277e(point);
            this.__n790aa4d503cc920c6307c03e(size);
            if (null != SizeChanged) {
                SizeChanged(this, point, size);
            }
        }

        void OnContainerDeleted(AnnotationContainer sender) {
            if (null != Deleted)
                Deleted(this);
        }

    }

}
