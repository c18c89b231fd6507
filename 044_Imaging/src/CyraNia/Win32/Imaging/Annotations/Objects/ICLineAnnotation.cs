/*
 * Draws a straight line from the annotation's canvas point to that point plus its scaled size.
 * Render draws the line, switches the hit tester to its line state, draws handles and turns on
 * change tracking. HitTest matches the stroked line first and then falls back to the handles.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    public class ICLineAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// Creates the annotation on a new stored Line annotation, as ICTextAnnotation does.
        /// </summary>
        public ICLineAnnotation()
        {
            SetWrappedObject(new CyraNia.Imaging.Annotations.Objects.ICLineAnnotation());
            SetAnnotationObjectType(AnnotationType.LineAnnotation);
        }

        internal override void Render(ImgEdit.ImgEditCanvas ct)
        {
            if (!IsVisible)
                return;

            System.Drawing.Point pt = GetCanvasPoint(ct, ct.Scale);
            System.Drawing.Size sz = GetScaledSize(ct.Scale);
            System.Drawing.Drawing2D.GraphicsContainer backedUpState = ct.Canvas.BeginContainer();
            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));
            // The scaled size is the offset from start to end. For example, pt (5,5) and sz (0,50)
            // draw a vertical line to (5,55).
            System.Drawing.Point pt2 = new System.Drawing.Point(sz.Width + pt.X, sz.Height + pt.Y);

            ct.Canvas.DrawLine(p, pt, pt2);
            ct.Canvas.EndContainer(backedUpState);
            p.Dispose();

            // Sets the line state before DrawHandles, so the handles are drawn for a line rather
            // than a box.
            GetHitTester().SetState(AnnotationHandles.HandleState.Line);
            GetHitTester().DrawHandles(ct, ct.Scale, pt, sz, IsSelected);
            // From here on, property setters that check GetChangeTracking mark the annotation
            // dirty.
            SetChangeTracking(true);
        }

        internal override AnnotationHandles.AnnotationHandle HitTest(ImgEdit.ImgEditCanvas ct, System.Drawing.Point ClickPoint)
        {
            System.Drawing.Point pt = GetCanvasPoint(ct, ct.Scale);
            System.Drawing.Size sz = GetScaledSize(ct.Scale);
            System.Drawing.Point pt2 = new System.Drawing.Point(sz.Width + pt.X, sz.Height + pt.Y);
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // The pen width matches the drawn stroke, so the click tolerance follows the visible
            // line thickness at the current scale.
            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));

            gp.AddLine(pt, pt2);

            bool isPointOnLine = gp.IsOutlineVisible(ClickPoint, p);
            AnnotationHandles.AnnotationHandle HitObject = null;
            // A click on the line takes priority over any handle it overlaps and returns the Line
            // handle.
            if (isPointOnLine)
            {
                HitObject = new AnnotationHandles.AnnotationHandle(this, HandlePosition.Line);
                return HitObject;
            }

            // A click off the line is passed to the hit tester, which tests the handles.
            return GetHitTester().HitTest(ClickPoint);
        }

        internal override void OnWrappedChanged()
        {

        }
    }
}
