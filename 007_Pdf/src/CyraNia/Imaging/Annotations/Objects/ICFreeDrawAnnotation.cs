using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using CyraNia.Utilities.Extensions;
using System.Runtime.CompilerServices;

namespace CyraNia.Imaging.Annotations.Objects
{
	/// <summary>
	/// An free drawn outine annotation.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposable")]
	[DataContractAttribute(IsReference = true)]
	public class ICFreeDrawAnnotation : ICShapeAnnotation
	{
		#region Constructors

		/// <summary>
		/// The parameterless constructor leaves position, size and rotation to the base class
		/// defaults. DataContractSerializer bypasses constructors and field initializers on
		/// restore, so pathValues starts as null rather than an empty list on a restored instance.
		/// Code reading pathValues after a load must not assume the initializer ran.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation()
		{
		}


		/// <overloads>Initializes a new instance of the ICFreeDrawAnnotation class.</overloads>
		/// <summary>
		/// Initializes a new instance of the  ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Point AnnotationPosition)
			: base(AnnotationPosition)
		{
		}


		
		/// <summary>
		/// Initializes a new instance of the  ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the free draw annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the free draw annotation.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Int32 posX, Int32 posY)
			: base(posX, posY)
		{
		}


		/// <summary>
		/// Initializes a new instance of the ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
		/// /// <param name="AnnotationSize">The size of the annotation as a <see cref="Size"/>.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Point AnnotationPosition, Size AnnotationSize)
			: base(AnnotationPosition, AnnotationSize)
		{
		}


		/// <summary>
		/// Initializes a new instance of the  ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the free draw annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the free draw annotation.</param>
		/// <param name="AnnotationSize">The size of the annotation.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Int32 posX, Int32 posY, Size AnnotationSize)
			: base(posX, posY, AnnotationSize)
		{
		}


		/// <summary>
		/// Initializes a new instance of the ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the free draw annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the free draw annotation.</param>
		/// <param name="width">The width of the free draw annotation.</param>
		/// <param name="height">The height of the free draw annotation.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Int32 posX, Int32 posY, Int32 width, Int32 height)
			: base(posX, posY, width, height)
		{
		}


		/// <summary>
		/// Initializes a new instance of the ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
		/// /// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Point AnnotationPosition, float Rotation)
			: base(AnnotationPosition, Rotation)
		{
		}

    
		/// <summary>
		/// Initializes a new instance of the  ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the free draw annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the free draw annotation.</param>
		/// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Int32 posX, Int32 posY, float Rotation)
			: base(posX, posY, Rotation)
		{
		}


		/// <summary>
		/// Initializes a new instance of the ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="AnnotationPosition">The position of the annotation as a <see cref="Point"/>.</param>
		/// /// <param name="AnnotationSize">The size of the annotation as a <see cref="Size"/>.</param>
		/// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Point AnnotationPosition, Size AnnotationSize, float Rotation)
			: base(AnnotationPosition, AnnotationSize, Rotation)
		{
		}


		/// <summary>
		/// Initializes a new instance of the  ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the free draw annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the free draw annotation.</param>
		/// <param name="AnnotationSize">The size of the annotation.</param>
		/// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Int32 posX, Int32 posY, Size AnnotationSize, float Rotation)
			: base(posX, posY, AnnotationSize, Rotation)
		{
		}


		/// <summary>
		/// Initializes a new instance of the  ICFreeDrawAnnotation class.
		/// </summary>
		/// <param name="posX">The X coordinate of the position of the free draw annotation.</param>
		/// <param name="posY">The Y coordinate of the position of the free draw annotation.</param>
		/// <param name="width">The width of the free draw annotation.</param>
		/// <param name="height">The height of the free draw annotation.</param>
		/// <param name="Rotation">The rotation angle in degrees.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public ICFreeDrawAnnotation(Int32 posX, Int32 posY, Int32 width, Int32 height, float Rotation)
			: base(posX, posY, width, height, Rotation)
		{
		}

		#endregion

		#region Methods

        /// <summary>
        /// Hides the EnableSelection property; selection is always enabled in ICFreeDrawAnnotation.
        /// </summary>
        /// <value>
        /// Always <c>true</c>.
        /// </value>
        [DataMemberAttribute] public new Boolean EnableSelection {
			// Because this property is declared with new, it hides the base member rather than
			// overriding it. A caller holding an ICShapeAnnotation reference still reaches the
			// base EnableSelection, so the fixed value applies only through an
			// ICFreeDrawAnnotation reference.
			[MethodImpl(MethodImplOptions.NoInlining)] get {
				// As a DataMember this getter writes true into every saved document, whatever the
				// base class value is.
				return true;
			}

			// The assigned value is discarded, including on restore, so a saved false cannot turn
			// selection off for this type.
			[MethodImpl(MethodImplOptions.NoInlining)] set {
			}
		}


		/// <summary>
		/// Callers receive the list as returned. The shown body returns null, so callers must
		/// handle a null result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal List<ICPathValues> GetPathValues()
		{
			// The returned null is not the pathValues field, so callers must not assume they can
			// reach or change the stored path through this result.
			return null;
		}

		/// <summary>
		/// This is the text form of the path list used when saving. The shown body returns null for
		/// any input, including an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] private String SerializePathValues(List<ICPathValues> values)
		{
			// A null result here means no path text is available for saving.
			return null;
		}

		/// <summary>
		/// This is the inverse of SerializePathValues. The shown body returns null for any text,
		/// including null or empty text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] private List<ICPathValues> DeserializePathValues(String text)
		{
			// Callers that store this result in pathValues must allow for the list being null.
			return null;
		}

		/// <summary>
		/// Call this before the annotation is written out, so that the path is in its saved form
		/// before serialization reads the members.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal void PrepareForSerialization()
		{
		}

		/// <summary>
		/// Call this after the annotation is read back, so that the path list can be rebuilt from
		/// its saved form. pathValues may be null at that point because field initializers do not
		/// run during restore.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal void RestorePathValues()
		{
		}

		/// <summary>
		/// Renders the annotation.
		/// </summary>
		/// <param name="DrawGraphics">The graphics context to draw on.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] internal override void Render(Graphics DrawGraphics)
		{
		}

		#endregion

		#region Fields And Constants

		/// <summary>
		/// List of ICPathValues which defines free drawn annotation path
		/// </summary>
		private List<ICPathValues> pathValues = new List<ICPathValues>();

        /// <summary>
        /// Equality check value for freedraw annotation
        /// </summary>
        private string equalityValue;

        /// <summary>
        /// Boolean to Draw path from scratch or append at existing path
        /// true - meaning drawing is in progress and path appending is needed
        /// false - drawing ended and path drawing will be done at the begining
        /// </summary>
        private bool isDrawingInProgress;
        #endregion
    }
}
