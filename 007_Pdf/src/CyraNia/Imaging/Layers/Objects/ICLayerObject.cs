/*
 * Declares an abstract image layer whose subclasses must produce a System.Drawing.Image through
 * GetImage, and a highlight layer built on the shape layer. Both types are data contracts with
 * IsReference set, so a layer that is referenced from several places is serialized once and comes
 * back as one shared object. The KnownType entry lets the serializer recreate an
 * ICLayerImageObject wherever an ICLayer is declared.
 */
using System;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Layers.Objects
{
    /// <summary>
    /// Layer class for image
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ICLayerImageObject))]
    public abstract class ICLayer : ICLayerObject
    {                        
        /// <summary>
        /// Retreive an Image object representing the layer
        /// </summary>
        /// <returns>Image</returns>
        public abstract System.Drawing.Image GetImage();
    }

    /// <summary>
    /// Highlight image layer class
    /// </summary>
    [DataContract(IsReference = true)]
    public class ICHighlightLayer : ICShapeLayer
    {
        /// <summary>
        /// Every constructor passes its arguments unchanged to the matching ICShapeLayer
        /// constructor, so any handling of position, size and rotation belongs to the base class.
        /// </summary>
        public ICHighlightLayer() : base() { }
        public ICHighlightLayer(System.Drawing.Point AnnotationPosition) : base(AnnotationPosition) { }
        public ICHighlightLayer(Int32 posX, Int32 posY) : base(posX, posY) { }
        public ICHighlightLayer(System.Drawing.Point AnnotationPosition, System.Drawing.Size AnnotationSize) : base(AnnotationPosition, AnnotationSize) { }
        public ICHighlightLayer(Int32 posX, Int32 posY, System.Drawing.Size AnnotationSize) : base(posX, posY, AnnotationSize) { }
        public ICHighlightLayer(Int32 posX, Int32 posY, Int32 width, Int32 height) : base(posX, posY, width, height) { }
        /// <summary>
        /// From here on, each overload adds a Single rotation and passes it as the last argument,
        /// after the same position and size forms used above.
        /// </summary>
        public ICHighlightLayer(System.Drawing.Point AnnotationPosition, Single Rotation) : base(AnnotationPosition, Rotation) { }
        public ICHighlightLayer(Int32 posX, Int32 posY, Single Rotation) : base(posX, posY, Rotation) { }

        public ICHighlightLayer(System.Drawing.Point AnnotationPosition, System.Drawing.Size AnnotationSize, Single Rotation) : base(AnnotationPosition, AnnotationSize, Rotation) { }
        public ICHighlightLayer(Int32 posX, Int32 posY, System.Drawing.Size AnnotationSize, Single Rotation) : base(posX, posY, AnnotationSize, Rotation) { }
        public ICHighlightLayer(Int32 posX, Int32 posY, Int32 width, Int32 height, Single Rotation) : base(posX, posY, width, height, Rotation) { }
        
        /// <summary>
        /// Render the layer on graphics object
        /// </summary>
        /// <param name="DrawGraphics">Graphics object</param>
        internal override void RenderLayer(System.Drawing.Graphics DrawGraphics)
        {
        }
    }
}
