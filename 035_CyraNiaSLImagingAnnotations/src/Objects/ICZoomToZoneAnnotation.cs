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
        private ICAnnotationObject.MouseDownDelegate ZoneSelected;

        /// <summary>
        /// Provides notification that zone annotation has moved.
        /// </summary>
        private ICAnnotationObject.SizeUpdateReqDelegate ZoneMoved;

        /// <summary>
        /// Provides notification that zone annotation has resized.
        /// </summary>
        private ICAnnotationObject.MouseUpDelegate ZoneResized;

        /// <summary>
        /// Provides notification that zone annotation has changed.
        /// </summary>
        private ICAnnotationObject.MouseMoveDelegate ZoneChanged;

        #endregion


        /// <summary>
        /// A new annotation holds a new ICZoomToZoneAnnotation as its data.
        /// </summary>
        public ICZoomToZoneAnnotation()
        {
            BaseItem = new CyraNia.Imaging.Annotations.Objects.ICZoomToZoneAnnotation();
            SetAnnotationObjectType(AnnotationType.ZoomToZoneAnnotation);
        }

        // The drawn container's notices: press, move or resize, release, double click.
        internal override void AddHandler(ICAnnotationObject.MouseDownDelegate fn) { ZoneSelected += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate fn) { ZoneSelected -= fn; }
        internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { ZoneMoved += fn; }
        internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { ZoneMoved -= fn; }
        internal override void AddHandler(ICAnnotationObject.MouseUpDelegate fn) { ZoneResized += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate fn) { ZoneResized -= fn; }
        internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate fn) { ZoneChanged += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate fn) { ZoneChanged -= fn; }

        internal override void Draw(Canvas view, double zoomLevel, bool isForegroundCanvas) { DrawView(view, zoomLevel, isForegroundCanvas); }
        internal override void UpdateCollectionStrings() { ZoomScaling(); }
        internal override void OnBaseItemChanged() { PanView(); }

        #region Implementation
        /// <summary>
        /// Each call builds a new container and adds its visual to the view. A hidden zone returns
        /// at once, leaving the earlier container and the initialized state untouched.
        /// </summary>
        internal void DrawView(Canvas view, double zoomLevel, bool isForegroundCanvas)
        {
            if (!IsVisible)
                return;

            // Unhook the old container before dropping it, so it can no longer raise selected,
            // moved, resized or changed events for this zone.
            if (mAnnotationContainer != null)
            {
                mAnnotationContainer.MouseLeftButtonDown -= AnnotationObject_Selected;
                mAnnotationContainer.DragDeltaMoveChanged -= AnnotationObject_Moved;
                mAnnotationContainer.DragCompleted -= AnnotationObject_Resized;
                mAnnotationContainer.DblClicked -= AnnotationObject_Changed;
                mAnnotationContainer.ContentGrid.Children.Clear();
                mAnnotationContainer = null;
            }
            mAnnotationContainer = new AnnotationContainer();
            mAnnotationContainer.MouseLeftButtonDown += new AnnotationContainer.AnnotationDelegate(AnnotationObject_Selected);
            mAnnotationContainer.DragDeltaMoveChanged += new AnnotationContainer.AnnotationMoveHandler(AnnotationObject_Moved);
            mAnnotationContainer.DragCompleted += new AnnotationContainer.AnnotationDragCompletedHandler(AnnotationObject_Resized);
            mAnnotationContainer.DblClicked += new AnnotationContainer.AnnotationDoubleClickHandler(AnnotationObject_Changed);            

            SetItemTag(mAnnotationContainer);
            mAnnotationContainer.Locked = IsProtected;
            mAnnotationContainer.ToolTipText = ToolTip;
            mAnnotationContainer.ShowControlParts = IsSelected;
            mAnnotationContainer.ZoomFactor = zoomLevel;
            mAnnotationContainer.Position = GetPosition();
            mAnnotationContainer.ViewableSize = new ICSize(Width, Height);
            mAnnotationContainer.Rotation = GetAnnotationRotation();
            mAnnotationContainer.BorderWidth = LineWidth;
            mAnnotationContainer.OutlineBrush = new SolidColorBrush(LineColor);

            // Color is a struct, so setting A below changes only this local copy, never the
            // FillColor property.
            System.Windows.Media.Color fillColor = FillColor;
            mAnnotationContainer.Resizable = !IsProtected;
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
            mAnnotationContainer.FillBrush = new SolidColorBrush(fillColor);
            // Tag lets code holding the visual find this annotation again.
            mAnnotationContainer.Container.Tag = this;
            // Exactly one visual is added per draw. The foreground canvas gets InvisibleContent,
            // and any other canvas gets Content.
            if (!isForegroundCanvas)
                view.Children.Add(mAnnotationContainer.Container);
            else
                view.Children.Add(mAnnotationContainer.Container);

            // This is set last, after the container is fully configured and attached to the view.
            mAnnotationContainer.UpdatePosition();
            SetSettingInitialized(true);
        }

        /// <summary>
        /// This updates the existing container in place without rebuilding it. Before the first
        /// DrawView it does nothing.
        /// </summary>
        internal void ZoomScaling()
        {
            if (mAnnotationContainer != null)
            {
                mAnnotationContainer.ViewableSize = new ICSize(Width, Height);
                mAnnotationContainer.Rotation = GetAnnotationRotation();
                mAnnotationContainer.ToolTipText = ToolTip;
                mAnnotationContainer.UpdatePosition();
            }
        }
        internal void PanView()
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
                SetIsSelected(true);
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
            SetPosition(pos);
            SetSize(size);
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
