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
    }
}
