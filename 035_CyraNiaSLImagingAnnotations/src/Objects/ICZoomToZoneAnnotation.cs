using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraNia.SL.Utilities;


namespace CyraNia.SL.Imaging.Annotations.Objects
{
    /// <summary>
    /// This class defines the zoom to Zone annotation zone that used with the overview image space zone annotation. 
    /// </summary>    
    public class ICZoomToZoneAnnotation : ICZoneAnnotation
    {
        #region Fields

        private AnnotationContainer mAnnotationContainer = null;

        #endregion

        #region Events
        /// <summary>
        /// Provides notification that zone annotation has selected.
        /// </summary>
        internal override event ZoneSelectedEventHandler ZoneSelected;

        /// <summary>
        /// Provides notification that zone annotation has moved.
        /// </summary>
        internal override event ZoneMovedEventHandler ZoneMoved;

        /// <summary>
        /// Provides notification that zone annotation has resized.
        /// </summary>
        internal override event ZoneResizedEventHandler ZoneResized;

        /// <summary>
        /// Provides notification that zone annotation has changed.
        /// </summary>
        internal override event ZoneChangedEventHandler ZoneChanged;

        #endregion

        #region Implementation
        /// <summary>
        /// Each call builds a new container and adds its visual to the view. A hidden zone returns
        /// at once, leaving the earlier container and the initialized state untouched.
        /// </summary>
        internal override void DrawView(Canvas view, double zoomLevel, bool isForegroundCanvas)
        {
            if (!IsVisible)
                return;

            // Unhook the old container before dropping it, so it can no longer raise selected,
            // moved, resized or changed events for this zone.
            if (mAnnotationContainer != null)
            {
                mAnnotationContainer.TrackSelected -= AnnotationObject_Selected;
                mAnnotationContainer.TrackMoved -= AnnotationObject_Moved;
                mAnnotationContainer.TrackResized -= AnnotationObject_Resized;
                mAnnotationContainer.TrackChanged -= AnnotationObject_Changed;
                mAnnotationContainer.Children.Clear();
                mAnnotationContainer = null;
            }
            mAnnotationContainer = new AnnotationContainer();
            mAnnotationContainer.TrackSelected += new AnnotationContainer.TrackSelectedEventHandler(AnnotationObject_Selected);
            mAnnotationContainer.TrackMoved += new AnnotationContainer.TrackMovedEventHandler(AnnotationObject_Moved);
            mAnnotationContainer.TrackResized += new AnnotationContainer.TrackResizedEventHandler(AnnotationObject_Resized);
            mAnnotationContainer.TrackChanged += new AnnotationContainer.TrackChangedEventHandler(AnnotationObject_Changed);            

            annotationObject_Changed(mAnnotationContainer);
            mAnnotationContainer.IsProtected = IsProtected;
            mAnnotationContainer.Tooltip = ToolTip;
            mAnnotationContainer.IsShowSelected = IsSelected;
            mAnnotationContainer.ZoomLevel = zoomLevel;
            mAnnotationContainer.Size = new ICSize(Width, Height);
            mAnnotationContainer.Angle = Angle;
            mAnnotationContainer.TrackThickness = LineWidth;
            mAnnotationContainer.TrackForeground = new SolidColorBrush(LineColor);

            // Color is a struct, so setting A below changes only this local copy, never the
            // FillColor property.
            System.Windows.Media.Color fillColor = FillColor;
            mAnnotationContainer.IsResizerVisible = !IsProtected;
            if (Fill)
            {
                // For example, opaque red with FillTransparency 128 draws red at about half
                // opacity.
                fillColor.A = FillTransparency;
            }
            else
            {
                // With Fill off, the interior is see-through whatever FillColor holds.
                fillColor = Colors.Transparent;
            }
            mAnnotationContainer.ResizerStyle = (AnnotationContainer.ResizerStyles)ResizerStyle;
            mAnnotationContainer.TrackBackground = new SolidColorBrush(fillColor);
            // Tag lets code holding the visual find this annotation again.
            mAnnotationContainer.Content.Tag = this;
            // Exactly one visual is added per draw. The foreground canvas gets InvisibleContent,
            // and any other canvas gets Content.
            if (!isForegroundCanvas)
                view.Children.Add(mAnnotationContainer.Content);
            else
                view.Children.Add(mAnnotationContainer.InvisibleContent);

            // This is set last, after the container is fully configured and attached to the view.
            SetLocalProp("Initialized", true);
        }

        /// <summary>
        /// This updates the existing container in place without rebuilding it. Before the first
        /// DrawView it does nothing.
        /// </summary>
        internal override void ZoomScaling()
        {
            if (mAnnotationContainer != null)
            {
                mAnnotationContainer.Size = new ICSize(Width, Height);
                mAnnotationContainer.Angle = Angle;
                mAnnotationContainer.Tooltip = ToolTip;
                mAnnotationContainer.Updated();
            }
        }
        internal override void PanView()
        {
        }
        /// <summary>
        /// Invokes the ZoneSelected event.
        /// </summary>
        /// <param name="container">
        /// An <see cref="AnnotationContainer" /> containing the annotation. 
        /// </param> 
        private void AnnotationObject_Selected(AnnotationContainer container)
        {
            // ZoneSelected is raised only on the change from unselected to selected. Further
            // selection of an already selected zone raises nothing.
            if (!IsSelected)
            {
                Select(true);
                if (ZoneSelected != null) ZoneSelected(this);
            }
        }

        /// <summary>
        /// Invokes the ZoneChanged event.
        /// </summary>
        /// <param name="container">
        /// An <see cref="AnnotationContainer" /> containing the annotation. 
        /// </param>
        private void AnnotationObject_Changed(AnnotationContainer container)
        {
            if (ZoneChanged != null) ZoneChanged(this);
        }

        /// <summary>
        /// Invokes the ZoneMoved event.
        /// </summary>
        /// <param name="container">
        /// An <see cref="AnnotationContainer" /> containing the annotation. 
        /// </param>
        private void AnnotationObject_Moved(AnnotationContainer container, ICSize size, Point pos)
        {
            // Position and bounds are stored before ZoneMoved is raised, so handlers reading the
            // zone see the moved values.
            RelativePosition = pos;
            ModifyShapeBounds(size);
            if (ZoneMoved != null) ZoneMoved(this, pos, size);
        }

        /// <summary>
        /// Invokes the ZoneResized event.
        /// </summary>
        /// <param name="container">
        /// An <see cref="AnnotationContainer" /> containing the annotation. 
        /// </param>
        private void AnnotationObject_Resized(AnnotationContainer container)
        {
            if (ZoneResized != null) ZoneResized(this);
        }
        #endregion
    }
}
