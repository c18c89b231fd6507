using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace CyraNia.Imaging.Annotations.Objects
{
	/// <summary>
	/// An elliptical outine annotation.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposable")]
	[DataContractAttribute(IsReference = true)]
	public class ICEllipseAnnotation : ICShapeAnnotation
	{
		#region Constructors

		/// <summary>
		/// The parameterless constructor leaves position, size and rotation to the base class
		/// defaults. Restoring through DataContractSerializer bypasses every constructor, so
		/// initialisation added here only affects annotations created in code. With IsReference =
		/// true, repeated references to the same ellipse are saved once and restored as one shared
		/// instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation()
		{
		}


		/// <overloads>Initializes a new instance of the ICEllipseAnnotation class.</overloads>
		/// <summary>
		/// Initializes a new instance of the  ICEllipseAnnotation class.
		/// </summary>
		/// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Point AnnotationPosition)
			: base(AnnotationPosition)
		{
		}


		/// <summary>
		/// Initializes a new instance of the  ICEllipseAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the ellipse annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the ellipse annotation.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Int32 posX, Int32 posY)
			: base(posX, posY)
		{
		}


		/// <summary>
		/// Initializes a new instance of the ICEllipseAnnotation class.
		/// </summary>
		/// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
		/// /// <param name="AnnotationSize">The size of the annotation as a <see cref="Size"/>.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Point AnnotationPosition, Size AnnotationSize)
			: base(AnnotationPosition, AnnotationSize)
		{
		}


		/// <summary>
		/// Initializes a new instance of the  ICEllipseAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the ellipse annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the ellipse annotation.</param>
		/// <param name="AnnotationSize">The size of the annotation.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Int32 posX, Int32 posY, Size AnnotationSize)
			: base(posX, posY, AnnotationSize)
		{
		}


		/// <summary>
		/// Initializes a new instance of the  ICEllipseAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the ellipse annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the ellipse annotation.</param>
		/// <param name="width">The width of the ellipse annotation.</param>
		/// <param name="height">The height of the ellipse annotation.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Int32 posX, Int32 posY, Int32 width, Int32 height)
			: base(posX, posY, width, height)
		{
		}


		/// <summary>
		/// Initializes a new instance of the ICEllipseAnnotation class.
		/// </summary>
		/// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
		/// /// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Point AnnotationPosition, float Rotation)
			: base(AnnotationPosition, Rotation)
		{
		}


		/// <summary>
		/// Initializes a new instance of the  ICEllipseAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the ellipse annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the ellipse annotation.</param>
		/// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Int32 posX, Int32 posY, float Rotation)
			: base(posX, posY, Rotation)
		{
		}


		/// <summary>
		/// Initializes a new instance of the ICEllipseAnnotation class.
		/// </summary>
		/// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
		/// /// <param name="AnnotationSize">The size of the annotation as a <see cref="Size"/>.</param>
		/// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Point AnnotationPosition, Size AnnotationSize, float Rotation)
			: base(AnnotationPosition, AnnotationSize, Rotation)
		{
		}


		/// <summary>
		/// Initializes a new instance of the  ICEllipseAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the ellipse annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the ellipse annotation.</param>
		/// <param name="AnnotationSize">The size of the annotation.</param>
		/// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Int32 posX, Int32 posY, Size AnnotationSize, float Rotation)
			: base(posX, posY, AnnotationSize, Rotation)
		{
		}


		/// <summary>
		/// Initializes a new instance of the  ICEllipseAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the ellipse annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the ellipse annotation.</param>
		/// <param name="width">The width of the ellipse annotation.</param>
		/// <param name="height">The height of the ellipse annotation.</param>
		/// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICEllipseAnnotation(Int32 posX, Int32 posY, Int32 width, Int32 height, float Rotation)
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
			// The ellipse in the annotation's rectangle, its fill at FillTransparency's alpha.
			DrawFrame(DrawGraphics, FillTransparency, true);
		}

		#endregion

		#region Fields And Constants

		#endregion
	}
}
