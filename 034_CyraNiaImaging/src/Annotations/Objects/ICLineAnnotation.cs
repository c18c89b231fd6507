namespace CyraNia.Imaging.Annotations.Objects
{
    /// <summary>
    /// A straight line from (X, Y) to (X + Width, Y + Height), drawn with the shape's line
    /// settings.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class ICLineAnnotation : ICShapeAnnotation
    {
        public ICLineAnnotation()
            : base()
        {
            this.AnnotationObjectType = AnnotationType.LineAnnotation;
        }

        internal override void Render(System.Drawing.Graphics DrawGraphics)
        {
            DrawLine(DrawGraphics, System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineCap.Flat);
        }
    }
}
