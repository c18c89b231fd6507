/*
 * Builds and maintains the WPF visual for a highlight annotation by wrapping an
 * AnnotationContainer. NewAnnotationObject first tears down any earlier container. It then creates
 * a new one, wires its select, unselect, location/size and mouse-down callbacks to private
 * handlers, copies the annotation's properties into it and adds its feature element to the given
 * canvas. RefreshAnnotationObject later pushes size, transform and tooltip into that same
 * container. The handlers update the annotation's own location and size where needed, and re-raise
 * each container event with this annotation as the sender.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CyraNia.Shared;
using CyraNia.WPF.Utilities;
using CyraNia.Imaging;
using CyraNia.WPF;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
    /// <summary>
    /// Provides an object which defines the visual and functional behaviors of an object capable to draw <see cref="ICHighlight"/>.
    /// </summary>
    public class ICHighlightAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// Holds the container built by the latest NewAnnotationObject call. It is null until then,
        /// and RefreshAnnotationObject does nothing while it is null.
        /// </summary>
        private AnnotationContainer annotationContainer;
        internal override event ICAnnotationObject.SelectedEventHandler callSelectedEvent;
        internal override event ICAnnotationObject.LocationSizeChangedEventHandler callLocationChangedEvent;
        internal override event ICAnnotationObject.MouseDownEventHandler callMouseDownEvent;
        internal override event ICAnnotationObject.UnSelectedEventHandler callUnSelectedEvent;

        internal override void NewAnnotationObject(Canvas AnnotationCanvas, double zoomPercent)
        {
            // A hidden annotation gets no container and is not marked as created.
            if (!IsVisible)
            {
                return;
            }
            // Detaching the handlers before dropping the old container keeps it from calling back
            // into this annotation, and clearing its attach canvas empties its child elements.
            if (annotationContainer != null)
            {
                annotationContainer.RemoveSelectedEventHandler(OnSelected);
                annotationContainer.RemoveLocationSizeChangedEventHandler(OnLocationChangedEvent);
                annotationContainer.RemoveMouseDownEventHandler(OnMouseDownEvent);
                annotationContainer.RemoveUnSelectedEventHandler(OnUnSelected);
                annotationContainer.GetCanvasForAttaching().Children.Clear();
                annotationContainer = null;
            }
            annotationContainer = new AnnotationContainer();
            annotationContainer.AddSelectedEventHandler(OnSelected);
            annotationContainer.AddLocationSizeChangedEventHandler(OnLocationChangedEvent);
            annotationContainer.AddMouseDownEventHandler(OnMouseDownEvent);
            annotationContainer.AddUnSelectedEventHandler(OnUnSelected);
            base.NewAnnotationObject(annotationContainer);
            annotationContainer.AddIsProtected(IsProtected);
            annotationContainer.AddToolTipObject(ToolTip);
            // The container is enabled only while the annotation is selected.
            annotationContainer.IsContainerEnabled = IsSelected;
            annotationContainer.AddPointObject(zoomPercent);
            annotationContainer.AddSizeObject(new ICSize(Width, Height));
            annotationContainer.AddTransformObject(GetTransformationMatrix());
            annotationContainer.AddLineWidthObject(LineWidth);
            annotationContainer.AddBrushColor(new SolidColorBrush(LineColor));
            // With Fill on, the fill keeps FillColor's RGB but takes FillTransparency as its
            // alpha, so opaque yellow with FillTransparency 128 gives a half-transparent yellow.
            // With Fill off, the fill brush is fully transparent, while the outline still uses
            // LineColor.
            Color color = FillColor;
            if (Fill)
            {
                color.A = FillTransparency;
            }
            else
            {
                color = Colors.Transparent;
            }
            annotationContainer.AddBehaviorObject((AnnotationContainer.HighlightBehavior)GetBehavior());
            annotationContainer.AddFillBrush(new SolidColorBrush(color));
            // Passes the inverse of GetHitTestVisible.
            annotationContainer.AddStringObject(!GetHitTestVisible());
            // Tagging the feature element with this annotation links the canvas child back to its
            // model object.
            annotationContainer.GetFeature().Tag = this;
            AnnotationCanvas.Children.Add(annotationContainer.GetFeature());
            SetObjectCreated(true);
        }

        internal override void RefreshAnnotationObject()
        {
            if (annotationContainer != null)
            {
                // Only size, transform and tooltip are pushed before RefreshFeature. Line width,
                // colours, behavior and protection are set only in NewAnnotationObject.
                annotationContainer.AddSizeObject(new ICSize(Width, Height));
                annotationContainer.AddTransformObject(GetTransformationMatrix());
                annotationContainer.AddToolTipObject(ToolTip);
                annotationContainer.RefreshFeature();
            }
        }

        internal override void UpdateAnnotationObject()
        {
        }

        internal override void DisposeAnnotationObject(Canvas AnnotationCanvas)
        {
        }

        private void OnSelected(AnnotationContainer sender)
        {
            // The selected event is raised only when the annotation is not already selected, so
            // repeated container notifications do not re-raise it.
            if (!IsSelected)
            {
                ChangeResizeCursors(true);
                if (callSelectedEvent != null)
                {
                    callSelectedEvent.Invoke(this);
                }
            }
        }

        private void OnUnSelected(AnnotationContainer sender)
        {
            if (callUnSelectedEvent != null)
            {
                callUnSelectedEvent.Invoke(this);
            }
        }

        private void OnLocationChangedEvent(AnnotationContainer sender, ICSize objectSize, Point locationPoint)
        {
            // The annotation's location and size are stored before subscribers are notified, so
            // handlers read the new values. The event receives the point before the size, the
            // reverse of this handler's parameters.
            SetObjectLocation(locationPoint);
            SetObjectSize(objectSize);
            if (callLocationChangedEvent != null)
            {
                callLocationChangedEvent.Invoke(this, locationPoint, objectSize);
            }
        }

        private void OnMouseDownEvent(AnnotationContainer sender)
        {
            if (callMouseDownEvent != null)
            {
                callMouseDownEvent.Invoke(this);
            }
        }
    }
}
