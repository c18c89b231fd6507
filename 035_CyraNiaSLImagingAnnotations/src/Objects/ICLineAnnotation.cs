/*
 * Draws a line annotation onto a canvas through a LineContainer and passes the container's events
 * on to subscribers. The constructor sets the underlying data item and the annotation type. Each
 * Draw throws away the previous container and builds a new one from the annotation's position,
 * size, line width, colour and protection. It wires the container's four events to private
 * handlers, which update the annotation's state and then invoke the delegate lists filled through
 * AddHandler. Update re-syncs the geometry and tooltip of the container already drawn.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
    public class ICLineAnnotation : ICShapeAnnotation
    {
        #region Members

        /// <summary>
        /// Null until the first Draw, and replaced by each later Draw; Update does nothing while it
        /// is null.
        /// </summary>
        private LineContainer _lineContainer = null;

        #endregion

        #region Events

        /// <summary>
        /// Subscriber lists filled by AddHandler: a container mouse-down reaches OnSelected, a drag
        /// change reaches OnMoved, the popup menu event reaches OnResized and a popup edit change
        /// reaches OnHit.
        /// </summary>
        private ICAnnotationObject.MouseDownDelegate OnSelected = null;
        private ICAnnotationObject.MouseUpDelegate OnResized = null;
        private ICAnnotationObject.SizeUpdateReqDelegate OnMoved = null;
        private ICAnnotationObject.MouseMoveDelegate OnHit = null;

        #endregion

        /// <summary>
        /// A new annotation holds a new ICLineAnnotation as its data.
        /// </summary>
        public ICLineAnnotation()
        {
            BaseItem = new CyraNia.Imaging.Annotations.Objects.ICLineAnnotation();
            SetAnnotationObjectType(AnnotationType.LineAnnotation);
        }

        // The drawn line's notices: press, move or resize, release, double click.
        internal override void AddHandler(ICAnnotationObject.MouseDownDelegate fn) { OnSelected += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate fn) { OnSelected -= fn; }
        internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { OnMoved += fn; }
        internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { OnMoved -= fn; }
        internal override void AddHandler(ICAnnotationObject.MouseUpDelegate fn) { OnResized += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate fn) { OnResized -= fn; }
        internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate fn) { OnHit += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate fn) { OnHit -= fn; }

        /// <summary>
        /// Refreshing collection strings only pushes the current geometry and tooltip into the
        /// container already drawn.
        /// </summary>
        internal override void UpdateCollectionStrings() { Update(); }
        internal override void OnBaseItemChanged() { Detach(); }

        #region Methods

        private void _bIncrSelectCount(FrameworkElement e)
        {
            _bOnSelected(e);
        }

        #endregion

        #region Methods

        /// <summary>
        /// A hidden annotation draws nothing and keeps any earlier container as it is.
        /// </summary>
        internal override void Draw(Canvas canvas, double nZoom, bool readOnly)
        {
            if (!this.IsVisible)
                return;

            // Unhooks the old container so it no longer calls into this annotation; removing
            // through a new delegate instance works because delegates compare equal by target and
            // method.
            if (_lineContainer != null)
            {
                _lineContainer.MouseDownEvent -= new LineContainer.MouseDownEventHandler(_bOnSelected);
                _lineContainer.DragingChanged -= new LineContainer.DragingChangedEventHandler(_bOnMoved);
                _lineContainer.PopupMenuEvent -= new LineContainer.PopupMenuEventHandler(_bOnResized);
                _lineContainer.PopupEditChanged -= new LineContainer.PopupEditEventHandler(_bOnHit);
                _lineContainer.Children.Clear();
                _lineContainer = null;
            }

            _lineContainer = new LineContainer();
            _lineContainer.CanEdit = false;
            _lineContainer.MouseDownEvent += new LineContainer.MouseDownEventHandler(_bOnSelected);
            _lineContainer.DragingChanged += new LineContainer.DragingChangedEventHandler(_bOnMoved);
            _lineContainer.PopupMenuEvent += new LineContainer.PopupMenuEventHandler(_bOnResized);
            _lineContainer.PopupEditChanged += new LineContainer.PopupEditEventHandler(_bOnHit);
            this.SetItemTag(_lineContainer);
            // Protected annotations can be neither moved nor dragged, since both flags follow
            // IsProtected.
            _lineContainer.AllowMove = !this.IsProtected;
            _lineContainer.ToolTip = this.ToolTip;
            _lineContainer.SetSelected(this.IsSelected);
            _lineContainer.ZoomRatio = nZoom;
            _lineContainer.MoveStartPoint = this.GetPosition();
            _lineContainer.EndSize = new ICSize(this.Width, this.Height);
            _lineContainer.LineThickness = LineWidth;
            // Color is a struct, so changing the alpha on this local copy leaves LineColor itself
            // untouched; for example, with Fill set and FillTransparency 128, the stroke is drawn
            // at about half opacity.
            Color cLineColor = LineColor;
            if (Fill)
                cLineColor.A = FillTransparency;
            _lineContainer.LineColor = new SolidColorBrush(cLineColor);
            _lineContainer.AllowDrag = !this.IsProtected;

            // Tag points back at this annotation, so code that holds only the container can reach
            // it.
            _lineContainer.Tag = this;

            if (!readOnly)
            {
                canvas.Children.Add(_lineContainer);
            }
            else
            {
                canvas.Children.Add(_lineContainer.GetLayer());
            }

            this.IsVisible = true;
            SetSettingInitialized(true);
        }

        /// <summary>
        /// Only size, position and tooltip are re-synced here; a change of width, colour or
        /// protection takes effect only on the next Draw.
        /// </summary>
        internal void Update()
        {
            if (_lineContainer != null)
            {
                _lineContainer.EndSize = new ICSize(this.Width, this.Height);
                _lineContainer.MoveStartPoint = this.GetPosition();
                _lineContainer.ToolTip = this.ToolTip;
                _lineContainer.ChangeThumb();
            }
        }

        internal void Detach()
        {
        }

        /// <summary>
        /// A mouse-down selects the annotation before subscribers are told, so they already see
        /// IsSelected as true.
        /// </summary>
        void _bOnSelected(object e)
        {
            SetIsSelected(true);
            if (this.OnSelected != null)
                this.OnSelected(this);
        }

        void _bOnResized(object e)
        {
            if (this.OnResized != null)
                this.OnResized(this);
        }

        /// <summary>
        /// The new position and size are stored before OnMoved runs, so subscribers read updated
        /// values; they receive the point first and the size second, the reverse of the container's
        /// order.
        /// </summary>
        void _bOnMoved(object e, ICSize eSize, Point ePoint)
        {
            SetPosition(ePoint);
            SetSize(eSize);
            if (this.OnMoved != null)
                this.OnMoved(this, ePoint, eSize);
        }

        /// <summary>
        /// Passes a popup edit change on, with the annotation as the only argument.
        /// </summary>
        void _bOnHit(object e)
        {
            if (this.OnHit != null)
                this.OnHit(this);
        }

        #endregion
    }
}
