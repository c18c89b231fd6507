/*
 * Draws an ellipse annotation inside the rectangle given by its scaled canvas point and size. It
 * fills the ellipse first when Fill is set, then strokes the outline. It then draws handles and
 * turns on change tracking.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    public class ICEllipseAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// Creates the annotation on a new stored Ellipse annotation, as ICTextAnnotation does.
        /// </summary>
        public ICEllipseAnnotation()
        {
            SetWrappedObject(new CyraNia.Imaging.Annotations.Objects.ICEllipseAnnotation());
            SetAnnotationObjectType(AnnotationType.EllipseAnnotation);
        }

        internal override void Render(ImgEdit.ImgEditCanvas ct)
        {
            if (!IsVisible)
                return;

            System.Drawing.Point pt = GetCanvasPoint(ct, ct.Scale);
            System.Drawing.Size sz = GetScaledSize(ct.Scale);
            System.Drawing.Drawing2D.GraphicsContainer backedUpState = ct.Canvas.BeginContainer();
            System.Drawing.Drawing2D.Matrix saveMatrix = ct.Canvas.Transform;
            System.Drawing.Rectangle Rect = new Rectangle(pt, sz);

            // The fill alpha comes from FillTransparency cast to int. Color.FromArgb throws if
            // that value falls outside 0–255. The fill comes before the outline, so the outline
            // stays on top.
            if (Fill)
                ct.Canvas.FillEllipse(new System.Drawing.SolidBrush(Color.FromArgb((int)FillTransparency, FillColor)), Rect);

            // The line width is multiplied by the canvas scale, so the stroke grows and shrinks
            // with zoom.
            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));
            ct.Canvas.DrawEllipse(p, Rect);
            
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
