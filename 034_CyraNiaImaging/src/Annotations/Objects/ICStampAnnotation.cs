/*
 * An annotation that draws its text centred in its rectangle, optionally turned, with its own font
 * and colour. All its values are data members saved with the annotation.
 */
using System.Windows;

using CyraNia.Shared.ImgAnnotations;

namespace CyraNia.Imaging.Annotations.Objects
{
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class ICStampAnnotation : ICAnnotationObject
    {
        private ICFont m_TextFont = new ICFont();
        private double m_TextAngle = 0;
        private string m_Text = string.Empty;
        private ICColor m_TextColor = new ICColor(System.Drawing.Color.Black);
        private ICColor m_lineColor = new ICColor(System.Drawing.Color.Black);
        public ICStampAnnotation()
            : base()
        {
            this.AnnotationObjectType = AnnotationType.StampAnnotation;
        }

        /// <summary>
        /// The text centred in the stamp's rectangle, turned by TextAngle degrees about its centre.
        /// </summary>
        internal override void Render(System.Drawing.Graphics DrawGraphics)
        {
            System.Drawing.RectangleF rect = Bounds;
            // Width and height are halved, so a rectangle at (10, 20) sized 100 by 40 gives the
            // centre (60, 40).
            System.Drawing.PointF center = new System.Drawing.PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            if (TextAngle != 0)
            {
                // Graphics.Transform returns a copy, so the rotated matrix must be assigned back
                // for the turn to take effect.
                System.Drawing.Drawing2D.Matrix m = DrawGraphics.Transform;
                // Append applies the turn after the existing transform, so the pivot is taken in
                // transformed space; with an identity transform it is the rectangle's centre.
                m.RotateAt((float)TextAngle, center, System.Drawing.Drawing2D.MatrixOrder.Append);
                // The rotated transform remains on DrawGraphics after Render returns.
                DrawGraphics.Transform = m;
            }
            // The font, brush and format are created on each call and disposed when drawing ends.
            using (System.Drawing.Font font = TextFont.ToFont())
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(TextColor.ToColor()))
            using (System.Drawing.StringFormat format = new System.Drawing.StringFormat { Alignment = System.Drawing.StringAlignment.Center, LineAlignment = System.Drawing.StringAlignment.Center })
            {
                // Drawing at a point with both alignments centred places the middle of the text on
                // the centre point, and the text is neither wrapped nor clipped to the rectangle.
                DrawGraphics.DrawString(Text, font, brush, center, format);
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public ICFont TextFont
        {
            get
            {
                return this.m_TextFont;
            }
            set
            {
                this.m_TextFont = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public string Text
        {
            get
            {
                return this.m_Text;
            }
            set
            {
                this.m_Text = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public double TextAngle
        {
            get
            {
                return this.m_TextAngle;
            }
            set
            {
                this.m_TextAngle = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public ICColor TextColor
        {
            get
            {
                return this.m_TextColor;
            }
            set
            {
                this.m_TextColor = value;
            }
        }
    }
}
