namespace CyraNia.Win32.Imaging.Annotations
{
    /// <summary>
    /// Enumerated type containing all the types of objects used
    /// </summary>
    public enum ObjectsType
    {
        /// <summary>
        /// Contains both annotations and annotation zones
        /// </summary>
        All,
        /// <summary>
        /// Contains only annotation objects
        /// </summary>
        Annotation,
        /// <summary>
        /// Contains only annotation zones objects
        /// </summary>
        AnnotationZones
    }   
}
