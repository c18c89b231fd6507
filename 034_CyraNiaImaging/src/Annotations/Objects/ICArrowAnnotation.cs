namespace CyraNia.Imaging.Annotations.Objects
{
    /// <summary>
    /// A straight line from (X, Y) to (X + Width, Y + Height) with an arrow head at its end,
    /// drawn with the shape's line settings.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class ICArrowAnnotation : ICShapeAnnotation
    {
        public ICArrowAnnotation()
            : base()
        {
            this.AnnotationObjectType = AnnotationType.ArrowAnnotation;
        }

        // Whether the WPF annotation draws the arrow head at both ends (050's ImgAnnotations).
        [System.Runtime.Serialization.DataMember()]
        public bool ShowBothPointers { get; set; }

        internal override void Render(System.Drawing.Graphics DrawGraphics)
        {
            DrawLine(DrawGraphics, ShowBothPointers ? System.Drawing.Drawing2D.LineCap.ArrowAnchor : System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineCap.ArrowAnchor);
        }
    }
}
