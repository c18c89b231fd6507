/*
 * Wraps a highlight-type annotation data object in a drawable AnnotationContainer and passes the
 * container's press, drag, release and double-click notices on to listeners added through
 * AddHandler. Each Draw discards the previous container, unsubscribing from it, and builds a new
 * one from the annotation's current lock state, tooltip, selection, zoom, geometry, outline,
 * rotation and a fill whose alpha follows the Fill and FillTransparency settings.
 * UpdateCollectionStrings touches only size, position and tooltip of the existing container. A
 * drag or resize first stores the new position and size in the annotation, then notifies
 * listeners.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
    /// <summary>
    /// class represents the Highlight annotation
    /// </summary>
    public class ICHighlightAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// Holds the container built by the most recent visible Draw; null before that.
        /// </summary>
        AnnotationContainer owner;

        /// <summary>
        /// Delegate chains built by AddHandler and RemoveHandler; a chain is null once its last
        /// listener is removed.
        /// </summary>
        private ICAnnotationObject.MouseDownDelegate OnLeftMouseButtonDown;
        private ICAnnotationObject.SizeUpdateReqDelegate OnLeftMouseMove;
        private ICAnnotationObject.MouseUpDelegate OnLeftMouseButtonUp;
        private ICAnnotationObject.MouseMoveDelegate OnDoubleClick;

        /// <summary>
        /// A new annotation holds a new ICHighlightAnnotation as its data.
        /// </summary>
        public ICHighlightAnnotation()
        {
            BaseItem = new CyraNia.Imaging.Annotations.Objects.ICHighlightAnnotation();
            SetAnnotationObjectType(AnnotationType.HighlightAnnotation);
        }

        // The drawn container's notices: press, move or resize, release, double click.
        internal override void AddHandler(ICAnnotationObject.MouseDownDelegate fn) { OnLeftMouseButtonDown += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate fn) { OnLeftMouseButtonDown -= fn; }
        internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { OnLeftMouseMove += fn; }
        internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { OnLeftMouseMove -= fn; }
        internal override void AddHandler(ICAnnotationObject.MouseUpDelegate fn) { OnLeftMouseButtonUp += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate fn) { OnLeftMouseButtonUp -= fn; }
        /// <summary>
        /// Listeners given as MouseMoveDelegate land in OnDoubleClick and are called on double
        /// click.
        /// </summary>
        internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate fn) { OnDoubleClick += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate fn) { OnDoubleClick -= fn; }

        internal override void Draw(Canvas dest, double scale, bool drawAsBitmapEffect) { FrameworkElementConstruction(dest, scale, drawAsBitmapEffect); }
        internal override void UpdateCollectionStrings() { FrameworkElementRebuild(); }
        internal override void OnBaseItemChanged() { writeAttribute(); }

        private void OnVisual_LeftMouseButtonUp(FrameworkElement sender)
        {
            if (OnLeftMouseButtonUp != null) OnLeftMouseButtonUp(this);
        }

        #region ICAnnotation Members

        internal void FrameworkElementConstruction(Canvas dest, double scale, bool drawAsBitmapEffect)
        {
            // When hidden, the method returns before touching the old container, which keeps its
            // event subscriptions.
            if (!this.IsVisible) return;

            if (owner != null)
            {
                // Unhooks this annotation from the old container using delegates equal by target
                // and method, so the discarded container no longer reaches these handlers.
                owner.MouseLeftButtonDown -= new AnnotationContainer.AnnotationDelegate(this.OnOwner_LeftMouseButtonDown);
                owner.DragCompleted -= new AnnotationContainer.AnnotationDragCompletedHandler(this.OnOwner_LeftMouseButtonUp);
                owner.DragDeltaMoveChanged -= new AnnotationContainer.AnnotationMoveHandler(this.OnOwner_LeftMouseMove);
                owner.DblClicked -= new AnnotationContainer.AnnotationDoubleClickHandler(this.OnOwner_DoubleClick);
                owner.ContentGrid.Children.Clear();
                owner = null;
            }

            // Any property change since the previous Draw, apart from size, position and tooltip,
            // reaches the screen only through this rebuild.
            owner = new AnnotationContainer();
            owner.MouseLeftButtonDown += new AnnotationContainer.AnnotationDelegate(this.OnOwner_LeftMouseButtonDown);
            owner.DragCompleted += new AnnotationContainer.AnnotationDragCompletedHandler(this.OnOwner_LeftMouseButtonUp);
            owner.DragDeltaMoveChanged += new AnnotationContainer.AnnotationMoveHandler(this.OnOwner_LeftMouseMove);
            owner.DblClicked += new AnnotationContainer.AnnotationDoubleClickHandler(this.OnOwner_DoubleClick);

            this.SetItemTag(owner);

            //visual parameters
            owner.Locked = this.IsProtected;
            owner.ToolTipText = this.ToolTip;
            owner.ShowControlParts = this.IsSelected;

            owner.ZoomFactor = scale;
            owner.ViewableSize = new ICSize(this.Width, this.Height);
            owner.Position = GetPosition();
            owner.BorderWidth = this.LineWidth;
            owner.OutlineBrush = new SolidColorBrush(this.LineColor);
            Color c = this.FillColor;
            // With Fill on, the fill keeps its colour and takes FillTransparency as alpha, for
            // example alpha 80 gives a see-through tint over the image; with Fill off the brush is
            // fully transparent and only the outline shows.
            if (this.Fill) c.A = this.FillTransparency;
            else c = Colors.Transparent;
            owner.Rotation = this.GetAnnotationRotation();
            owner.FillBrush = new SolidColorBrush(c);
            // Protection both locks the container and turns off resizing.
            owner.Resizable = !this.IsProtected;

            // Links the visual element back to this annotation object.
            owner.Container.Tag = this;

            //add visual shape to canvas
            if (!drawAsBitmapEffect) dest.Children.Add(owner.Container);
            else dest.Children.Add(owner.Container);

            // Called once the container is on the canvas and all geometry, zoom and rotation
            // values are in place.
            owner.UpdatePosition();
            SetSettingInitialized(true);
            return;
        }

        internal void FrameworkElementRebuild()
        {

            // Skipped until a visible Draw has created a container; fill, outline and lock state
            // are left as they are.
            if (this.owner != null)
            {
                owner.ViewableSize = new ICSize(this.Width, this.Height);
                owner.Position = GetPosition();
                owner.ToolTipText = this.ToolTip;
                owner.UpdatePosition();
            }
        }

        internal void writeAttribute()
        {
        }

        #endregion

        private void OnOwner_LeftMouseButtonDown(AnnotationContainer sender)
        {
            // Selecting is reported only once; a press on an annotation that is already selected
            // is ignored.
            if (this.IsSelected) return;

            SetIsSelected(true);
            if (OnLeftMouseButtonDown != null) OnLeftMouseButtonDown(this);
        }

        private void OnOwner_LeftMouseButtonUp(AnnotationContainer sender)
        {
            if (OnLeftMouseButtonUp != null) OnLeftMouseButtonUp(this);
        }

        private void OnOwner_DoubleClick(AnnotationContainer sender)
        {
            if (OnDoubleClick != null) OnDoubleClick(this);
        }

        /// <summary>
        /// Arguments arrive as size then point and are forwarded as point then size.
        /// </summary>
        private void OnOwner_LeftMouseMove(AnnotationContainer sender, ICSize s, Point d)
        {
            // The annotation is updated before listeners run, so they see the moved or resized
            // values.
            this.SetPosition(d); this.SetSize(s);
            if (OnLeftMouseMove != null) OnLeftMouseMove(this, d, s);
        }
    }
}
