/*
 * Draws an arrow annotation as a LineContainer on an annotation canvas and passes the container's
 * events on to subscribers, always with this annotation as the sender. Each visible Draw throws
 * away the previous container and builds a new one from the annotation's position, size, colour,
 * line width and protection. Refresh only updates the container that already exists, so it has no
 * effect until Draw has run at least once with the annotation visible.
 */
using CyraNia.SL.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace CyraNia.SL.Imaging.Annotations.Objects
{
	/// <summary>
	/// Represents an arrow drawn from one point to another
	/// </summary>
    public class ICArrowAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// The container currently drawn for this annotation. It stays null until the first visible
        /// Draw, and each later Draw replaces it.
        /// </summary>
        private LineContainer m_lineContainer;

        /// <summary>
        /// A new annotation holds a new ICArrowAnnotation as its data.
        /// </summary>
        public ICArrowAnnotation()
        {
            BaseItem = new CyraNia.Imaging.Annotations.Objects.ICArrowAnnotation();
            SetAnnotationObjectType(AnnotationType.ArrowAnnotation);
        }

        // The drawn arrow's notices: press, move or resize, release, double click.
        internal override void AddHandler(ICAnnotationObject.MouseDownDelegate fn) { MouseLeftButtonDown += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate fn) { MouseLeftButtonDown -= fn; }
        /// <summary>
        /// Size-update subscribers are stored in the field named MouseMove, which OnLineSizeChanged
        /// invokes after the container raises DragingChanged.
        /// </summary>
        internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { MouseMove += fn; }
        internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { MouseMove -= fn; }
        /// <summary>
        /// Mouse-up subscribers are stored in Resized, which OnLineResized raises when the
        /// container fires PopupMenuEvent.
        /// </summary>
        internal override void AddHandler(ICAnnotationObject.MouseUpDelegate fn) { Resized += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate fn) { Resized -= fn; }
        /// <summary>
        /// Mouse-move subscribers are stored in TooltipChange, which is raised when the container
        /// fires PopupEditChanged.
        /// </summary>
        internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate fn) { TooltipChange += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate fn) { TooltipChange -= fn; }

        /// <summary>
        /// Updates the existing container's size, position and tooltip in place instead of
        /// rebuilding it.
        /// </summary>
        internal override void UpdateCollectionStrings() { Refresh(); }
        internal override void OnBaseItemChanged() { UpdateHandles(); }

        # region Private Methods

        private void OnLineMouseLeftButtonDown(object sender) 
        {
            // The annotation is selected before subscribers are notified, so they see it as
            // selected.
            SetIsSelected(true);
            if (MouseLeftButtonDown != null)
                MouseLeftButtonDown(this);
        }
        # endregion

        # region Internal Methods

        private ICAnnotationObject.MouseDownDelegate MouseLeftButtonDown;
        private ICAnnotationObject.SizeUpdateReqDelegate MouseMove;
        private ICAnnotationObject.MouseUpDelegate Resized;
        private ICAnnotationObject.MouseMoveDelegate TooltipChange;

        internal override void Draw(Canvas canvasAnnotations, double scale, bool isEditing)
        {
            // A hidden annotation returns here before the old container is touched, so that
            // container and its handlers stay as they were.
            if (!IsVisible)
            {
                return;
            }
            if (m_lineContainer != null)
            {
                // The handlers are unhooked before the old container is dropped, so events from
                // the discarded visual no longer reach this annotation.
                m_lineContainer.MouseDownEvent -= OnLineMouseLeftButtonDown;
                m_lineContainer.DragingChanged -= OnLineSizeChanged;
                m_lineContainer.PopupMenuEvent -= OnLineResized;
                m_lineContainer.PopupEditChanged -= OnLineTooltipChanged;
                m_lineContainer.Children.Clear();
                m_lineContainer = null;
            }
            m_lineContainer = new LineContainer();
            m_lineContainer.Connecting = true;
            m_lineContainer.MouseDownEvent += OnLineMouseLeftButtonDown;
            m_lineContainer.DragingChanged += OnLineSizeChanged;
            m_lineContainer.PopupMenuEvent += OnLineResized;
            m_lineContainer.PopupEditChanged += OnLineTooltipChanged;
            SetItemTag(m_lineContainer);
            m_lineContainer.AllowMove = !IsProtected;
            m_lineContainer.ToolTip = ToolTip;
            m_lineContainer.SetSelected(IsSelected);
            m_lineContainer.ZoomRatio = scale;
            m_lineContainer.MoveStartPoint = GetPosition();
            m_lineContainer.EndSize = new ICSize(Width, Height);
            m_lineContainer.LineThickness = LineWidth;
            Color stroke = LineColor;
            // With fill, only the stroke's alpha takes the fill transparency, and that same colour
            // is the brush passed to the container; the stored fill colour is left as it is.
            if (Fill)
            {
                stroke.A = FillTransparency;
            }
            m_lineContainer.LineColor = new SolidColorBrush(stroke);
            m_lineContainer.AllowDrag = !IsProtected;
            // Tag points back to this annotation, so code that holds only the container can find
            // the annotation it belongs to.
            m_lineContainer.Tag = this;

            // Outside edit mode the container itself goes on the canvas. In edit mode the layer
            // returned by GetLayer is added instead.
            if (!isEditing)
            {
                canvasAnnotations.Children.Add(m_lineContainer);
            }
            else
            {
                canvasAnnotations.Children.Add(m_lineContainer.GetLayer());
            }
            SetSettingInitialized(true);
        }
        internal void Refresh()
        {
            if (m_lineContainer == null)
            {
                return;
            }
            // Only geometry and tooltip are refreshed here. Colour, thickness, selection and
            // protection change only when Draw runs again.
            m_lineContainer.EndSize = new ICSize(Width, Height);
            m_lineContainer.MoveStartPoint = GetPosition();
            m_lineContainer.ToolTip = ToolTip;
            m_lineContainer.ChangeThumb();
        }

        internal void UpdateHandles()
        {
            return;
        }
        private void OnLineResized(object sender)
        {
            // The container's sender is ignored, and subscribers receive this annotation.
            if (Resized == null)
            {
                return;
            }
            Resized(this);
        }
        private void OnLineTooltipChanged(object sender)
        {
            if (TooltipChange == null)
            {
                return;
            }
            TooltipChange(this);
        }
        private void OnLineSizeChanged(object sender, ICSize newSize, Point handlePosition)
        {
            // The new position and size are stored before subscribers are called, so anything they
            // read from the annotation already reflects the drag.
            SetPosition(handlePosition);
            SetSize(newSize);
            if (MouseMove == null)
            {
                return;
            }
            MouseMove(this, handlePosition, newSize);
        }

        # endregion
    }
}
