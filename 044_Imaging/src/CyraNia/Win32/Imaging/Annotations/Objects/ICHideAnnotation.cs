/*
 * Draws an area-covering rectangle at the annotation's scaled canvas point and size. When Fill is
 * set it fills the rectangle at full opacity and ignores FillTransparency. It then strokes the
 * outline, draws handles and turns on change tracking.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    public class ICHideAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// Creates the annotation on a new stored Hide annotation, as ICTextAnnotation does.
        /// </summary>
        public ICHideAnnotation()
        {
            SetWrappedObject(new CyraNia.Imaging.Annotations.Objects.ICHideAnnotation());
            SetAnnotationObjectType(AnnotationType.HideAnnotation);
        }

        internal override void Render(ImgEdit.ImgEditCanvas ct)
        {
            if (!IsVisible)
                return;

            System.Drawing.Point pt = GetCanvasPoint(ct, ct.Scale);
            System.Drawing.Size sz = GetScaledSize(ct.Scale);
            System.Drawing.Drawing2D.GraphicsContainer backedUpState = ct.Canvas.BeginContainer();
            System.Drawing.Rectangle Rect = new Rectangle(pt, sz);

            // The alpha is fixed at 255, so the fill fully covers the image underneath whatever
            // FillTransparency holds.
            if (Fill)
                ct.Canvas.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(255, FillColor)), Rect);

            // The outline is drawn after the fill, so it stays visible on the opaque block.
            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));
            ct.Canvas.DrawRectangle(p, Rect);
            ct.Canvas.EndContainer(backedUpState);
            p.Dispose();

            GetHitTester().DrawHandles(ct, ct.Scale, pt, sz, IsSelected);
            SetChangeTracking(true);
        }

        internal override void OnWrappedChanged()
        {

        }
    }
}
