using System.Windows.Media.Imaging;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
    /// <summary>
    /// The base of the image annotations (missing from the first commit, written from its
    /// subclass): an annotation that shows a picture, which each subclass hands out.
    /// </summary>
    public abstract class ICImageAnnotation : ICAnnotationObject
    {
        /// <summary>
        /// The picture the annotation shows.
        /// </summary>
        internal abstract BitmapSource __n23b4bd6de7a3c019e1a64c9d();
    }
}
