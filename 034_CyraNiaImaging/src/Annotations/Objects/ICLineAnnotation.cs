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
    }
}
