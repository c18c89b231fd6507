/*
 * Base for drawn shapes: it keeps the line and fill settings its subclasses share, passes
 * position, size and rotation to ICAnnotationObject, and supplies drawing helpers. Frame drawing
 * fills the rectangle first and outlines it second, so the outline sits on top, while line drawing
 * uses only the line settings. The static DrawFrame takes every value as an argument, so
 * ICTextAnnotation reuses it for its own frame.
 */
using System.Windows;

namespace CyraNia.Imaging.Annotations.Objects
{
    /// <summary>
    /// KnownType lets DataContractSerializer write and read back these six subclasses where a
    /// member is declared as ICShapeAnnotation.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    [System.Runtime.Serialization.KnownType(typeof(ICArrowAnnotation))]
    [System.Runtime.Serialization.KnownType(typeof(ICEllipseAnnotation))]
    [System.Runtime.Serialization.KnownType(typeof(ICFreeDrawAnnotation))]
    [System.Runtime.Serialization.KnownType(typeof(ICHideAnnotation))]
    [System.Runtime.Serialization.KnownType(typeof(ICHighlightAnnotation))]
    [System.Runtime.Serialization.KnownType(typeof(ICLineAnnotation))]
    public abstract class ICShapeAnnotation : ICAnnotationObject
    {
        /// <summary>
        /// Defaults are a black outline one unit wide and a white fill with Fill on and
        /// FillTransparency 255.
        /// </summary>
        private double m_lineWidth = 1;
        private ICColor m_lineColor = new ICColor(System.Drawing.Color.Black);
        private ICColor m_fillColor = new ICColor(System.Drawing.Color.White);
        private bool m_fill = true;
        private byte m_fillTransparency = 255;
        private string m_Data = string.Empty;

        protected ICShapeAnnotation()
            : base()
        {
        }

        /// <summary>
        /// Position, size and rotation as the drawing classes pass them.
        /// </summary>
        protected ICShapeAnnotation(System.Drawing.Point AnnotationPosition) : base(AnnotationPosition.X, AnnotationPosition.Y, 0, 0, 0) { }
        /// <summary>
        /// Overloads without a size pass width and height 0, and those without a rotation pass 0.
        /// </summary>
        protected ICShapeAnnotation(int posX, int posY) : base(posX, posY, 0, 0, 0) { }
        protected ICShapeAnnotation(System.Drawing.Point AnnotationPosition, System.Drawing.Size AnnotationSize) : base(AnnotationPosition.X, AnnotationPosition.Y, AnnotationSize.Width, AnnotationSize.Height, 0) { }
        protected ICShapeAnnotation(int posX, int posY, System.Drawing.Size AnnotationSize) : base(posX, posY, AnnotationSize.Width, AnnotationSize.Height, 0) { }
        protected ICShapeAnnotation(int posX, int posY, int width, int height) : base(posX, posY, width, height, 0) { }
        protected ICShapeAnnotation(System.Drawing.Point AnnotationPosition, float Rotation) : base(AnnotationPosition.X, AnnotationPosition.Y, 0, 0, Rotation) { }
        protected ICShapeAnnotation(int posX, int posY, float Rotation) : base(posX, posY, 0, 0, Rotation) { }
        protected ICShapeAnnotation(System.Drawing.Point AnnotationPosition, System.Drawing.Size AnnotationSize, float Rotation) : base(AnnotationPosition.X, AnnotationPosition.Y, AnnotationSize.Width, AnnotationSize.Height, Rotation) { }
        protected ICShapeAnnotation(int posX, int posY, System.Drawing.Size AnnotationSize, float Rotation) : base(posX, posY, AnnotationSize.Width, AnnotationSize.Height, Rotation) { }
        protected ICShapeAnnotation(int posX, int posY, int width, int height, float Rotation) : base(posX, posY, width, height, Rotation) { }

        /// <summary>
        /// The shape's rectangle: filled with FillColor at FillTransparency's alpha when Fill is
        /// set, then outlined with the line settings (highlight, text frame).
        /// </summary>
        internal void DrawFrame(System.Drawing.Graphics DrawGraphics, byte alpha, bool ellipse)
        {
            // The fill alpha is the alpha argument, which replaces the alpha of FillColor, and
            // FillTransparency is not read here. With alpha 128 and a white FillColor the brush is
            // ARGB(128, 255, 255, 255).
            DrawFrame(DrawGraphics, Bounds, Fill, System.Drawing.Color.FromArgb(alpha, FillColor.ToColor()), LineColor.ToColor(), LineWidth, ellipse);
        }

        /// <summary>
        /// Static, so classes that are not shapes can draw the same frame from their own values.
        /// </summary>
        internal static void DrawFrame(System.Drawing.Graphics DrawGraphics, System.Drawing.RectangleF rect, bool fill, System.Drawing.Color fillColor, System.Drawing.Color lineColor, double lineWidth, bool ellipse)
        {
            // When fill is false nothing is filled, whatever fillColor holds.
            if (fill)
            {
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(fillColor))
                {
                    if (ellipse)
                        DrawGraphics.FillEllipse(brush, rect);
                    else
                        DrawGraphics.FillRectangle(brush, rect);
                }
            }
            // A width of 0 or less skips the outline, so a frame can be fill-only, while a width
            // of 0.5 still draws.
            if (lineWidth > 0)
            {
                // The pen width is the line width cast to float, and the pen is centred on the
                // edge by default, so half of a thick line falls outside rect.
                using (System.Drawing.Pen pen = new System.Drawing.Pen(lineColor, (float)lineWidth))
                {
                    if (ellipse)
                        DrawGraphics.DrawEllipse(pen, rect);
                    else
                        DrawGraphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }
        }

        /// <summary>
        /// A line from (X, Y) to (X + Width, Y + Height) with the line settings and the caps given.
        /// </summary>
        internal void DrawLine(System.Drawing.Graphics DrawGraphics, System.Drawing.Drawing2D.LineCap startCap, System.Drawing.Drawing2D.LineCap endCap)
        {
            // The fill settings play no part here, and the pen is disposed once the line is drawn.
            using (System.Drawing.Pen pen = new System.Drawing.Pen(LineColor.ToColor(), (float)LineWidth))
            {
                pen.StartCap = startCap;
                pen.EndCap = endCap;
                // Width and Height act as offsets from the start point: X=10, Y=20, Width=-5,
                // Height=30 draws from (10, 20) to (5, 50).
                DrawGraphics.DrawLine(pen, (float)X, (float)Y, (float)(X + Width), (float)(Y + Height));
            }
        }

        /// <summary>
        /// The setting properties are virtual, so a subclass can override them, and the drawing
        /// helpers read them through the properties.
        /// </summary>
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

        /// <summary>
        /// Starts as an empty string, and nothing in this class reads it.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public virtual string Data
        {
            get
            {
                return this.m_Data;
            }
            set
            {
                this.m_Data = value;
            }
        }
    }
}
