using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Imaging.Annotations.Objects;

/// <summary>
/// An Annotation Zone with a Zone would zoom to
/// </summary>
[DataContract(IsReference = true)]
public class ICZoomToZoneAnnotation : ICZoneAnnotation
{
    /// <summary>
    /// Class constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation()
        : base()
    { }

    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="AnnotationPosition">The Annotation position</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(Point AnnotationPosition)
        : base(AnnotationPosition)
    {
    }
        
    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="posX">X position</param>
    /// <param name="posY">Y position</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(int posX, int posY)
        : base(posX, posY)
    {
    }
        
    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="AnnotationPosition">Annotation position</param>
    /// <param name="AnnotationSize">Annotation size</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(Point AnnotationPosition, Size AnnotationSize)
        : base(AnnotationPosition, AnnotationSize)
    {
    }
        
    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="posX">X position</param>
    /// <param name="posY">Y position</param>
    /// <param name="AnnotationSize">annotation size</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(int posX, int posY, Size AnnotationSize)
        : base(posX, posY, AnnotationSize)
    {
    }
        
    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="posX">X position</param>
    /// <param name="posY">Y position</param>
    /// <param name="width">width</param>
    /// <param name="height">height</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(int posX, int posY, int width, int height)
        : base(posX, posY, width, height)
    {
    }
        
    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="AnnotationPosition">Annotation position</param>
    /// <param name="Rotation">rotation angle</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(Point AnnotationPosition, float Rotation)
        : base(AnnotationPosition, Rotation)
    {
    }
        
    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="posX">X position</param>
    /// <param name="posY">Y position</param>
    /// <param name="Rotation">rotation angle</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(int posX, int posY, float Rotation)
        : base(posX, posY, Rotation)
    {
    }
        
    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="AnnotationPosition">Annotation position</param>
    /// <param name="AnnotationSize">Annotation size</param>
    /// <param name="Rotation">rotation</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(Point AnnotationPosition, Size AnnotationSize, float Rotation)
        : base(AnnotationPosition, AnnotationSize, Rotation)
    {
    }
        
    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="posX">X position</param>
    /// <param name="posY">Y position</param>
    /// <param name="AnnotationSize">Annotation size</param>
    /// <param name="Rotation">rotation</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(int posX, int posY, Size AnnotationSize, float Rotation)
        : base(posX, posY, AnnotationSize, Rotation)
    {
    }

    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="posX">X position</param>
    /// <param name="posY">Y position</param>
    /// <param name="width">width</param>
    /// <param name="height">height</param>
    /// <param name="Rotation">rotation</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICZoomToZoneAnnotation(int posX, int posY, int width, int height, float Rotation)
        : base(posX, posY, width, height, Rotation)
    {
    }

    /// <summary>
    /// Draws nothing for this Annotation Object
    /// </summary>
    /// <param name="DrawGraphics">Graphics to draw on</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override void Draw(Graphics DrawGraphics)
    {
    }
}
