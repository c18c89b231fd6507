/*
 * Builds and maintains the WPF visual for a line annotation through a LineContainer.
 * NewAnnotationObject unhooks and clears any earlier container and creates a new one, calling
 * SetInitialState(false) on it. It then hooks selection, start-point, end-point and unselect
 * callbacks, copies the annotation's properties into the container and adds its main element to
 * the canvas. RefreshAnnotationObject pushes size, transform and tooltip into the existing
 * container. The handlers forward each container notification to the annotation's events with this
 * annotation as the sender.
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
    /// Defines an object which defines the visual an the functional behavior of an object capable to draw another <see cref="ICLine"/>.
    /// </summary>
    public class ICLineAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// Set by each NewAnnotationObject call and read by RefreshAnnotationObject, which skips
        /// its work while this is null.
        /// </summary>
        private LineContainer lineContainer;
        internal override event ICAnnotationObject.SelectedEventHandler callSelectedEvent;
        internal override event ICAnnotationObject.LocationSizeChangedEventHandler callLocationChangedEvent;
        internal override event ICAnnotationObject.MouseDownEventHandler callMouseDownEvent;
        internal override event ICAnnotationObject.UnSelectedEventHandler callUnSelectedEvent;

        internal override void NewAnnotationObject(Canvas AnnotationCanvas, double zoomPercent)
        {
            // Hidden annotations get no container and are not marked as created.
            if (!IsVisible)
            {
                return;
            }
            // Old handlers are removed and the element returned by AddMainContainer is emptied
            // before the reference is dropped, so the stale container no longer calls into this
            // annotation.
            if (lineContainer != null)
            {
                lineContainer.RemoveSelectedEventHandler(OnSelected);
                lineContainer.RemoveEndPointChangedEventHandler(OnEndPointChanged);
                lineContainer.RemoveStartPointChangedEventHandler(OnStartPointChanged);
                lineContainer.RemoveUnSelectedEventHandler(OnUnSelected);
                lineContainer.AddMainContainer().Children.Clear();
                lineContainer = null;
            }
            lineContainer = new LineContainer();
            lineContainer.SetInitialState(false);
            lineContainer.AddSelectedEventHandler(OnSelected);
            lineContainer.AddEndPointChangedEventHandler(OnEndPointChanged);
            lineContainer.AddStartPointChangedEventHandler(OnStartPointChanged);
            lineContainer.AddUnSelectedEventHandler(OnUnSelected);
            base.NewAnnotationObject(lineContainer);
            lineContainer.AddIsProtected(IsProtected);
            lineContainer.AddToolTipObject(ToolTip);
            // The container is enabled only while the annotation is selected.
            lineContainer.IsContainerEnabled = IsSelected;
            lineContainer.AddPointObject(zoomPercent);
            lineContainer.AddTransformObject(GetTransformationMatrix());
            lineContainer.AddSizeObject(new ICSize(Width, Height));
            lineContainer.AddLineWidthObject(LineWidth);
            // A line has a single brush. With Fill on, LineColor keeps its RGB but its alpha
            // becomes FillTransparency, so alpha 255 becomes 64 when FillTransparency is 64. With
            // Fill off, LineColor is used unchanged, alpha included.
            Color color = LineColor;
            if (Fill)
            {
                color.A = FillTransparency;
            }
            lineContainer.AddBrushColor(new SolidColorBrush(color));
            lineContainer.AddBehaviorObject((LineContainer.LineBehavior)GetBehavior());
            // Passes the inverse of GetHitTestVisible.
            lineContainer.AddEnableDisable(!GetHitTestVisible());
            // The element returned by AddMainContainer is the one tagged and added to the canvas;
            // the tag links it back to this annotation.
            lineContainer.AddMainContainer().Tag = this;
            AnnotationCanvas.Children.Add(lineContainer.AddMainContainer());
            SetObjectCreated(true);
        }

        internal override void RefreshAnnotationObject()
        {
            if (lineContainer != null)
            {
                // Only size, transform and tooltip are pushed before RefreshObject, so colour,
                // width and behavior changes take effect only on the next NewAnnotationObject.
                lineContainer.AddSizeObject(new ICSize(Width, Height));
                lineContainer.AddTransformObject(GetTransformationMatrix());
                lineContainer.AddToolTipObject(ToolTip);
                lineContainer.RefreshObject();
            }
        }

        internal override void UpdateAnnotationObject()
        {
        }

        internal override void DisposeAnnotationObject(Canvas AnnotationCanvas)
        {
        }

        private void OnSelected(object sender)
        {
            // Unlike the highlight's handler, this one raises the selected event without first
            // checking IsSelected.
            ChangeResizeCursors(true);
            if (callSelectedEvent != null)
            {
                callSelectedEvent.Invoke(this);
            }
        }

        private void OnUnSelected(object sender)
        {
            if (callUnSelectedEvent != null)
            {
                callUnSelectedEvent.Invoke(this);
            }
        }

        private void OnEndPointChanged(object sender, ICSize objectSize, Point locationPoint)
        {
            // End-point moves update the annotation's stored location and size before notifying
            // subscribers, so handlers read the new values.
            SetObjectLocation(locationPoint);
            SetObjectSize(objectSize);
            if (callLocationChangedEvent != null)
            {
                callLocationChangedEvent.Invoke(this, locationPoint, objectSize);
            }
        }

        private void OnStartPointChanged(object sender)
        {
            // The start-point notification is forwarded to subscribers of callMouseDownEvent, with
            // this annotation as the sender.
            if (callMouseDownEvent != null)
            {
                callMouseDownEvent.Invoke(this);
            }
        }
    }
}
