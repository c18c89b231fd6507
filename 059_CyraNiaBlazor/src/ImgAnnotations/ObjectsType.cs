namespace CyraNia.Blazor.ImgAnnotations
{
    /// <summary>
    /// Member that defines what kind of objects to retrieve..
    /// </summary>
    public enum ObjectsType
    {
        /// <summary>
        /// All annotations and annotation zones that fall into the specified coordinates of the bounding rectangle.
        /// </summary>
        All = 0,
        /// <summary>
        /// Only annotations.
        /// </summary>
        Annotation = 1,
        /// <summary>
        /// Only annotation zones.
        /// </summary>
        AnnotationZones = 2,
    }
}
