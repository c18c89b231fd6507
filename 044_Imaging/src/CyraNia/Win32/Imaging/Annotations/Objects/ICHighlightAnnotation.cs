/*
 * Draws a rectangle annotation at the scaled canvas point and size. The fill is drawn first, with
 * its alpha taken from FillTransparency so the image can show through. The outline, handles and
 * change tracking follow in that order.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    public class ICHighlightAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// Creates the annotation on a new stored Highlight annotation, as ICTextAnnotation does.
        /// </summary>
        public ICHighlightAnnotation()
        {
            SetWrappedObject(new CyraNia.Imaging.Annotations.Objects.ICHighlightAnnotation());
            SetAnnotationObjectType(AnnotationType.HighlightAnnotation);
        }

        internal override void Render(ImgEdit.ImgEditCanvas ct)
        {
            if (!IsVisible)
                return;

            System.Drawing.Point pt = GetCanvasPoint(ct, ct.Scale);
            System.Drawing.Size sz = GetScaledSize(ct.Scale);
            System.Drawing.Drawing2D.GraphicsContainer backedUpState = ct.Canvas.BeginContainer();
            System.Drawing.Rectangle Rect = new Rectangle(pt, sz);

            // FillTransparency is cast to int and used as the alpha, so 128 gives a half
            // see-through fill. A value outside 0–255 makes Color.FromArgb throw.
            if (Fill)
                ct.Canvas.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb((int)FillTransparency, FillColor)), Rect);

            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));
            ct.Canvas.DrawRectangle(p, Rect);
            
            ct.Canvas.EndContainer(backedUpState);
            p.Dispose();

            // Handles are drawn after the container ends, with the canvas state restored.
            GetHitTester().DrawHandles(ct, ct.Scale, pt, sz, IsSelected);
            SetChangeTracking(true);
        }

        internal override void OnWrappedChanged()
        {

        }
    }
}
