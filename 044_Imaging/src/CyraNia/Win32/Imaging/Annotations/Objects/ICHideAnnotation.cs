using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    /// <summary>
    /// Box that covers the image beneath it when Fill is set.
    /// </summary>
    public class ICHideAnnotation : ICShapeAnnotation
    {
        internal override void Draw(CyraNia.Win32.ImgEdit.ImgEditCanvas ct)
        {
            if (!IsVisible)
                return;

            System.Drawing.Point pt = fb(ct, ct.Scale);
            System.Drawing.Size sz = fa(ct.Scale);
            System.Drawing.Drawing2D.GraphicsContainer backedUpState = ct.Canvas.BeginContainer();
            System.Drawing.Rectangle Rect = new Rectangle(pt, sz);

            if (Fill)
                ct.Canvas.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(255, FillColor)), Rect);

            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));
            ct.Canvas.DrawRectangle(p, Rect);
            ct.Canvas.EndContainer(backedUpState);
            p.Dispose();

            es().DrawHandles(ct, ct.Scale, pt, sz, IsSelected);
            __n301e96220dd5191dc1f3b634(true);
        }

        internal override void Reset()
        {

        }
    }
}
