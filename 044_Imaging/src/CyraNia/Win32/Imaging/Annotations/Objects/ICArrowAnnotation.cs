/*
 * Draws a line annotation with a round anchor at its start and an arrowhead at its end. The start
 * is the annotation's canvas point, and the end is that point offset by its scaled size. Render
 * draws the arrow, its handles and then turns on change tracking. HitTest checks the stroked line
 * first and the handles second.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    public class ICArrowAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// Creates the annotation on a new stored Arrow annotation, as ICTextAnnotation does.
        /// </summary>
        public ICArrowAnnotation()
        {
            SetWrappedObject(new CyraNia.Imaging.Annotations.Objects.ICArrowAnnotation());
            SetAnnotationObjectType(AnnotationType.ArrowAnnotation);
        }

        internal override void Render(ImgEdit.ImgEditCanvas ct)
        {
            if (!IsVisible)
                return;

            System.Drawing.Point pt = GetCanvasPoint(ct, ct.Scale);
            System.Drawing.Size sz = GetScaledSize(ct.Scale);
            // The scaled size acts as the offset from start to end. For example, pt (10,20) and sz
            // (30,-5) give pt2 (40,15).
            System.Drawing.Point pt2 = new System.Drawing.Point(sz.Width + pt.X, sz.Height + pt.Y);
            // The container brackets the drawing, so graphics state set inside it does not carry
            // over to later drawing on the canvas.
            System.Drawing.Drawing2D.GraphicsContainer backedUpState = ct.Canvas.BeginContainer();
            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));

            p.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
            // The arrowhead is placed at pt2, the end reached by adding the size.
            p.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
            ct.Canvas.DrawLine(p, pt, pt2);
            ct.Canvas.EndContainer(backedUpState);
            p.Dispose();

            // Switches the hit tester to its line state before handles are drawn for this shape.
            GetHitTester().SetState(AnnotationHandles.HandleState.Line);
            GetHitTester().DrawHandles(ct, ct.Scale, pt, sz, IsSelected);
            // Turns on change tracking after the first render, so property setters that check
            // GetChangeTracking mark the annotation dirty from then on.
            SetChangeTracking(true);
        }

        internal override AnnotationHandles.AnnotationHandle HitTest(ImgEdit.ImgEditCanvas ct, System.Drawing.Point ClickPoint)
        {
            System.Drawing.Point pt = GetCanvasPoint(ct, ct.Scale);
            System.Drawing.Size sz = GetScaledSize(ct.Scale);
            System.Drawing.Point pt2 = new System.Drawing.Point(sz.Width + pt.X, sz.Height + pt.Y);
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // Uses the same scaled width as Render, so a click counts as on the line within the
            // drawn thickness.
            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));

            gp.AddLine(pt, pt2);

            bool isPointOnLine = gp.IsOutlineVisible(ClickPoint, p);
            AnnotationHandles.AnnotationHandle HitObject = null;
            // The line is tested before the handles, so a click where the line overlaps a handle
            // returns the Line handle.
            if (isPointOnLine)
            {
                HitObject = new AnnotationHandles.AnnotationHandle(this, HandlePosition.Line);
                return HitObject;
            }

            // A click off the line falls back to the hit tester's own handle test.
            return GetHitTester().HitTest(ClickPoint);
        }

        internal override void OnWrappedChanged()
        {

        }

    }
}
