using System;

namespace CyraNia.Blazor.ImgAnnotations
{
    /// <summary>
    /// Contains event data for the annotation events.
    /// </summary>
    public class ICAnnotationsEventArgs : EventArgs
    {
        /// <summary>
        /// Null until a handler or raiser assigns it; no constructor sets it.
        /// </summary>
        ICAnnotationObject annotationObject;
        /// <summary>
        /// Gets or sets the annotation object.
        /// </summary>
        public ICAnnotationObject AnnotationObject { get => annotationObject; set => annotationObject = value; }
    }
}
