using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    /// <summary>
    /// Arrow from pt to pt + sz, with a round anchor at the start and an arrowhead at the far end.
    /// A negative size component makes the arrow point left or up.
    /// </summary>
    public class ICArrowAnnotation : ICShapeAnnotation
    {
        internal override void Draw(CyraNia.Win32.ImgEdit.ImgEditCanvas ct)
        {
            if (!IsVisible)
                return;

            System.Drawing.Point pt = fb(ct, ct.Scale);
            System.Drawing.Size sz = fa(ct.Scale);
            // The end point is pt offset by sz: pt (10,20) with sz (30,-5) gives (40,15).
            System.Drawing.Point pt2 = new System.Drawing.Point(sz.Width + pt.X, sz.Height + pt.Y);
            System.Drawing.Drawing2D.GraphicsContainer backedUpState = ct.Canvas.BeginContainer();
            // Pen width follows the zoom: LineWidth 2 at scale 1.5 draws a 3-pixel line.
            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));

            p.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
            p.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
            ct.Canvas.DrawLine(p, pt, pt2);
            ct.Canvas.EndContainer(backedUpState);
            p.Dispose();

            // The Line state is set before DrawHandles so the handles are drawn in that state.
            es().SetState(AnnotationHandles.HandleState.Line);
            es().DrawHandles(ct, ct.Scale, pt, sz, IsSelected);
            __n301e96220dd5191dc1f3b634(true);
        }

        internal override AnnotationHandles.AnnotationHandle HitTest(CyraNia.Win32.ImgEdit.ImgEditCanvas ct, System.Drawing.Point ClickPoint)
        {
            System.Drawing.Point pt = fb(ct, ct.Scale);
            System.Drawing.Size sz = fa(ct.Scale);
            System.Drawing.Point pt2 = new System.Drawing.Point(sz.Width + pt.X, sz.Height + pt.Y);
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));

            gp.AddLine(pt, pt2);

            // Uses the same zoom-scaled pen as Draw, so the clickable band matches what is drawn.
            // The stroke is tested before the handles, so a click on the stroke returns
            // HandlePosition.Line even next to a handle.
            bool isPointOnLine = gp.IsOutlineVisible(ClickPoint, p);
            AnnotationHandles.AnnotationHandle HitObject = null;
            if (isPointOnLine)
            {
                HitObject = new AnnotationHandles.AnnotationHandle(this, HandlePosition.Line);
                return HitObject;
            }

            return es().HitTest(ClickPoint);
        }

        internal override void Reset()
        {

        }

    }
}
