/*
 * A boxed text note: it keeps a font, text and colour plus its own outline and fill settings.
 * Render draws the frame through ICShapeAnnotation's static DrawFrame and then draws the text
 * within the same Bounds. All settings are data members saved with the annotation, and the frame
 * settings repeat the defaults of the shape and zone bases without inheriting from them.
 */
using System.Windows;

using CyraNia.Shared.ImgAnnotations;

namespace CyraNia.Imaging.Annotations.Objects
{
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class ICTextAnnotation : ICAnnotationObject
    {
        private ICFont m_TextFont = new ICFont();
        private string m_Text = string.Empty;
        private ICColor m_TextColor = new ICColor(System.Drawing.Color.Black);
        /// <summary>
        /// Defaults are a black outline one unit wide and a white fill at FillTransparency 255,
        /// which Render uses as the fill alpha, so the note stays opaque until that value is
        /// lowered.
        /// </summary>
        private ICColor m_lineColor = new ICColor(System.Drawing.Color.Black);
        private ICColor m_fillColor = new ICColor(System.Drawing.Color.White);
        private double m_lineWidth = 1;
        private bool m_fill = true;
        private byte m_fillTransparency = 255;
        public ICTextAnnotation()
            : base()
        {
            this.AnnotationObjectType = AnnotationType.TextAnnotation;
        }

        /// <summary>
        /// The note's frame (fill at FillTransparency's alpha, outline), then its text inside it.
        /// </summary>
        internal override void Render(System.Drawing.Graphics DrawGraphics)
        {
            // The frame is always a rectangle, never an ellipse, and FillTransparency becomes the
            // brush alpha: 128 over a white FillColor gives ARGB(128, 255, 255, 255), and a
            // LineWidth of 0 draws no outline.
            ICShapeAnnotation.DrawFrame(DrawGraphics, Bounds, Fill, System.Drawing.Color.FromArgb(FillTransparency, FillColor.ToColor()), LineColor.ToColor(), LineWidth, false);
            // The font and brush are created on each call and disposed after drawing.
            using (System.Drawing.Font font = TextFont.ToFont())
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(TextColor.ToColor()))
            {
                // Drawn after the frame so the text sits on top. The layout rectangle wraps the
                // text to the width of Bounds and clips whatever falls outside it, and the text
                // starts at the frame's edge with no inset for the line.
                DrawGraphics.DrawString(Text, font, brush, Bounds);
            }
        }
            
        [System.Runtime.Serialization.DataMember()]
        public virtual double LineWidth
        {
            get
            {
                return this.m_lineWidth;
            }
            set
            {
                this.m_lineWidth = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public virtual ICColor LineColor
        {
            get
            {
                return this.m_lineColor;
            }
            set
            {
                this.m_lineColor = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public virtual byte FillTransparency
        {
            get
            {
                return this.m_fillTransparency;
            }
            set
            {
                this.m_fillTransparency = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public virtual bool Fill
        {
            get
            {
                return this.m_fill;
            }
            set
            {
                this.m_fill = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public virtual ICColor FillColor
        {
            get
            {
                return this.m_fillColor;
            }
            set
            {
                this.m_fillColor = value;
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
