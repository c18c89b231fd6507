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
        private LineContainer m_lineContainer;

        # region Private Methods

        /// <summary>
        /// Clicking the line selects the annotation before the viewer is told.
        /// </summary>
        private void OnLineMouseLeftButtonDown(object sender) 
        {
            this.IsSelected = true;
            if (MouseLeftButtonDown != null)
                MouseLeftButtonDown(this);
        }
        # endregion

        # region Internal Methods

        internal override event ICAnnotationObject.ICAnnotationMouseLeftButtonDownHandler MouseLeftButtonDown;
        internal override event ICAnnotationObject.ICAnnotationMouseMoveHandler MouseMove;
        internal override event ICAnnotationObject.ICAnnotationResizedHandler Resized;
        internal override event ICAnnotationObject.ICAnnotationTooltipChangeHandler TooltipChange;

        internal override void Draw(Canvas canvasAnnotations, double scale, bool isEditing)
        {
            // Hidden annotations are skipped entirely, leaving any earlier container as it was.
            if (!IsVisible)
            {
                return;
            }
            // A redraw builds a fresh container, so the old one is unhooked and emptied first;
            // otherwise its handlers would keep raising events for this annotation alongside the
            // new one.
            if (m_lineContainer != null)
            {
                m_lineContainer.RemoveMouseLeftButtonDown(OnLineMouseLeftButtonDown);
                m_lineContainer.RemoveMouseMove(OnLineSizeChanged);
                m_lineContainer.RemoveResized(OnLineResized);
                m_lineContainer.RemoveTooltipChanged(OnLineTooltipChanged);
                m_lineContainer.Control().Children.Clear();
                m_lineContainer = null;
            }
            m_lineContainer = new LineContainer();
            m_lineContainer.Editing(true);
            m_lineContainer.OnMouseLeftButtonDown(OnLineMouseLeftButtonDown);
            m_lineContainer.OnMouseMove(OnLineSizeChanged);
            m_lineContainer.OnResized(OnLineResized);
            m_lineContainer.OnTooltipChanged(OnLineTooltipChanged);
            SetContainer(m_lineContainer);
            m_lineContainer.IsLocked(IsProtected);
            m_lineContainer.Tooltip(ToolTip);
            m_lineContainer.Selected(IsSelected);
            m_lineContainer.Position(scale);
            m_lineContainer.LinePoints(GetLinePoints());
            m_lineContainer.ScreenSize(new ICSize(Width, Height));
            m_lineContainer.LineWidth(LineWidth);
            Color stroke = LineColor;
            // Without fill, the fill colour is forced to transparent; with fill, only the stroke's
            // alpha takes the fill transparency, and that same colour is the brush passed to the
            // container.
            if (Fill)
            {
                stroke.A = FillTransparency;
            }
            else
            {
                FillColor = Colors.Transparent;
            }
            m_lineContainer.Fill(new SolidColorBrush(stroke));
            m_lineContainer.Style((LineContainer.LineStyle)GetLineStyle());
            m_lineContainer.NavigateMode(!IsEditable());
            // The tag lets code holding only the visual find this annotation.
            m_lineContainer.Control().Tag = this;

            // Editing mode adds the edit control instead of the plain control, so only one of the
            // two is on the canvas for this draw.
            if (!isEditing)
            {
                canvasAnnotations.Children.Add(m_lineContainer.Control());
            }
            else
            {
                canvasAnnotations.Children.Add(m_lineContainer.EditControl());
            }
            OnEndingDraw(true);
        }
        internal override void Refresh()
        {
            // Nothing has been drawn yet, so there is nothing to update.
            if (m_lineContainer == null)
            {
                return;
            }
            m_lineContainer.ScreenSize(new ICSize(Width, Height));
            m_lineContainer.LinePoints(GetLinePoints());
            m_lineContainer.Tooltip(ToolTip);
            m_lineContainer.UpdateLocation();
        }

        internal override void UpdateHandles()
        {
            return;
        }
        private void OnLineResized(object sender)
        {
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
            // The handle and size are applied before listeners hear of the move, so they see the
            // updated shape.
            MoveHandle(handlePosition);
            LineMove(newSize);
            if (MouseMove == null)
            {
                return;
            }
            MouseMove(this, handlePosition, newSize);
        }

        # endregion
    }
}
