/*
 * Base for annotations that show a picture: subclasses supply it through GetImage, and Render
 * paints it into Bounds.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using CyraNia.Environment;

namespace CyraNia.Imaging.Annotations.Objects
{
    /// <summary>
    /// KnownType lets the data contract serializer accept ICEmbeddedImageAnnotation where this base
    /// type is declared.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ICEmbeddedImageAnnotation))]
    abstract public class ICImageAnnotation : ICAnnotationObject
    {
        public abstract System.Drawing.Image GetImage();

        /// <summary>
        /// The picture stretched over the annotation's rectangle; nothing without one.
        /// </summary>
        internal override void Render(Graphics DrawGraphics)
        {
            Image picture = GetImage();
            // Graphics.DrawImage throws on a null image, so this check is needed.
            if (picture != null)
            {
                DrawGraphics.DrawImage(picture, Bounds);
            }
        }
    }
}
