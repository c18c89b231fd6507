using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace CyraNia.Imaging.Annotations.Objects
{
    /// <summary>
    /// A rectangular fill annotation.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposable")]
    [DataContractAttribute(IsReference = true)]
    public class ICHideAnnotation : ICShapeAnnotation
    {
        #region Constructors

        /// <summary>
        /// The parameterless constructor leaves position, size and rotation to the base class
        /// defaults. DataContractSerializer creates restored instances without calling any
        /// constructor, so logic placed here is skipped on load. Because the contract uses
        /// IsReference = true, an annotation reached twice in the saved graph comes back as a
        /// single shared object rather than two copies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation()
        {
        }


        /// <overloads>Initializes a new instance of the ICHideAnnotation class.</overloads>
        /// <summary>
        /// Initializes a new instance of the  ICHideAnnotation class.
        /// </summary>
        /// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Point AnnotationPosition)
            : base(AnnotationPosition)
        {
        }


        /// <summary>
        /// Initializes a new instance of the  ICHideAnnotation class.
        /// </summary>
        /// <param name="posX">The X coordinate of the position of the hide annotation.</param>
        /// <param name="posY">The Y coordinate of the position of the hide annotation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Int32 posX, Int32 posY)
            : base(posX, posY)
        {
        }


        /// <summary>
        /// Initializes a new instance of the ICHideAnnotation class.
        /// </summary>
        /// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
        /// /// <param name="AnnotationSize">The size of the annotation as a <see cref="Size"/>.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Point AnnotationPosition, Size AnnotationSize)
            : base(AnnotationPosition, AnnotationSize)
        {
        }


        /// <summary>
        /// Initializes a new instance of the  ICHideAnnotation class.
        /// </summary>
        /// <param name="posX">The X coordinate of the position of the hide annotation.</param>
        /// <param name="posY">The Y coordinate of the position of the hide annotation.</param>
        /// <param name="AnnotationSize">The size of the annotation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Int32 posX, Int32 posY, Size AnnotationSize)
            : base(posX, posY, AnnotationSize)
        {
        }


        /// <summary>
        /// Initializes a new instance of the  ICHideAnnotation class.
        /// </summary>
        /// <param name="posX">The X coordinate of the position of the hide annotation.</param>
        /// <param name="posY">The Y coordinate of the position of the hide annotation.</param>
        /// <param name="width">The width of the hide annotation.</param>
        /// <param name="height">The height of the hide annotation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Int32 posX, Int32 posY, Int32 width, Int32 height)
            : base(posX, posY, width, height)
        {
        }


        /// <summary>
        /// Initializes a new instance of the ICHideAnnotation class.
        /// </summary>
        /// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
        /// /// <param name="Rotation">The rotation angle in degrees.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Point AnnotationPosition, float Rotation)
            : base(AnnotationPosition, Rotation)
        {
        }


        /// <summary>
        /// Initializes a new instance of the  ICHideAnnotation class.
        /// </summary>
        /// <param name="posX">The X coordinate of the position of the hide annotation.</param>
        /// <param name="posY">The Y coordinate of the position of the hide annotation.</param>
        /// <param name="Rotation">The rotation angle in degrees.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Int32 posX, Int32 posY, float Rotation)
            : base(posX, posY, Rotation)
        {
        }


        /// <summary>
        /// Initializes a new instance of the ICHideAnnotation class.
        /// </summary>
        /// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
        /// /// <param name="AnnotationSize">The size of the annotation as a <see cref="Size"/>.</param>
        /// <param name="Rotation">The rotation angle in degrees.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Point AnnotationPosition, Size AnnotationSize, float Rotation)
            : base(AnnotationPosition, AnnotationSize, Rotation)
        {
        }


        /// <summary>
        /// Initializes a new instance of the  ICHideAnnotation class.
        /// </summary>
        /// <param name="posX">The X coordinate of the position of the hide annotation.</param>
        /// <param name="posY">The Y coordinate of the position of the hide annotation.</param>
        /// <param name="AnnotationSize">The size of the annotation.</param>
        /// <param name="Rotation">The rotation angle in degrees.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Int32 posX, Int32 posY, Size AnnotationSize, float Rotation)
            : base(posX, posY, AnnotationSize, Rotation)
        {
        }


        /// <summary>
        /// Initializes a new instance of the  ICHideAnnotation class.
        /// </summary>
        /// <param name="posX">The X coordinate of the position of the hide annotation.</param>
        /// <param name="posY">The Y coordinate of the position of the hide annotation.</param>
        /// <param name="width">The width of the hide annotation.</param>
        /// <param name="height">The height of the hide annotation.</param>
        /// <param name="Rotation">The rotation angle in degrees.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public ICHideAnnotation(Int32 posX, Int32 posY, Int32 width, Int32 height, float Rotation)
            : base(posX, posY, width, height, Rotation)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Renders the annotation.
        /// </summary>
        /// <param name="DrawGraphics">The graphics context to draw on.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] internal override void Render(Graphics DrawGraphics)
        {
            // The rectangle filled opaque, so it hides what lies under it.
            DrawFrame(DrawGraphics, 255, false);
        }
        #endregion

        #region Fields And Constants

        #endregion
    }
}
