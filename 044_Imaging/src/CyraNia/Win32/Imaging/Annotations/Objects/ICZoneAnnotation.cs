/*
 * Abstract base for zone annotations that stores each setting on the wrapped object rather than in
 * fields. Every property reads and writes through AnnotationPropertyAccessor, keyed by a name from
 * ResourceStringDecoder, and colors use the accessor's separate color methods. Each setter first
 * compares the stored value with the new one and calls SetDirty(true) only when change tracking is
 * on and they differ, then writes the new value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using static CyraNia.Win32.Imaging.ImgEdit;
using CyraNia.Win32.Utilities;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
	/// <summary>
	/// <para lang="en">Represent a zone annotation.</para>
	/// <para lang="de">Zone-Anmerkung</para>
	/// <para lang="ru">Аннотация типа "зона"</para>
	/// <para lang="fr">Annotation de zone</para>
	/// <para lang="it">Annotazioni zona</para>
	/// <para lang="es">Anotación de zona</para>
	/// <para lang="ar">ملاحظة نطاق</para>
	/// </summary>
	public abstract class ICZoneAnnotation : ICAnnotationObject
	{

		#region ZoneID
		[Category("ICZoneAnnotation")]
		[Description("Get or sets the annotation zone ID.")]
		public virtual Int32 ZoneID
		{
			get
			{
				// Unboxing cast: if the stored object is not a boxed Int32, this throws
				// InvalidCastException instead of converting.
				return (Int32)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657311));
			}
			set
			{
				// Equals runs on the boxed stored value, so storing 5 over 5 leaves the dirty flag
				// as it was, while 5 over 7 sets it; the write below happens either way.
				if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657311)).Equals(value))
				{
					SetDirty(true);
				}
				AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657311), value);
			}
		}
		#endregion //ZoneID

		#region LineWidth
		[Category("ICZoneAnnotation")]
		[Description("Get or sets the annotation border line width.")]
		public virtual double LineWidth
		{
			get
			{
				// Render multiplies this width by the canvas scale for the pen, so width 2.0 at
				// scale 0.5 draws a 1-pixel border.
				return (double)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657393));
			}
			set
			{
				if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657393)).Equals(value))
				{
					SetDirty(true);
				}

				// Because the test is !(value > 0), NaN is rejected along with 0.0 and negative
				// widths, since every comparison with NaN is false. The dirty check above has
				// already run at this point.
				if (!(value > 0)) throw new ArgumentOutOfRangeException(ResourceStringDecoder.DecodeString(-743657393), ResourceStringDecoder.DecodeString(-743655500));
				AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657393), value);
			}
		}
		#endregion //LineWidth

		#region LineColor
		[Category("ICZoneAnnotation")]
		[Description("Get or sets the annotation border line color.")]
		public virtual Color LineColor
		{
			get
			{
				return AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657377));
			}
			set
			{
				// Color.Equals also compares whether a color is named, so Color.Red and
				// Color.FromArgb(255, 0, 0) count as different and mark the annotation dirty.
				if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657377)).Equals(value))
				{
					SetDirty(true);
				}
				AnnotationPropertyAccessor.SetAnnotationColor(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657377), value);
			}
		}
		#endregion //LineColor

		#region Fill
		[Category("ICZoneAnnotation")]
		[Description("Get or sets the annotation has back color.")]
		public virtual Boolean Fill
		{
			get
			{
				// Render fills the rectangle only when this is true; FillColor and
				// FillTransparency are ignored otherwise.
				return (Boolean)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657361));
			}
			set
			{
				if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657361)).Equals(value))
				{
					SetDirty(true);
				}
				AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657361), value);
			}
		}
		#endregion //Fill

		#region FillColor

		[Category("ICZoneAnnotation")]
		[Description("Get or sets the annotation fill color.")]
		public virtual Color FillColor
		{
			get
			{
				return AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657350));
			}
			set
			{
				if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657350)).Equals(value))
				{
					SetDirty(true);
				}
				AnnotationPropertyAccessor.SetAnnotationColor(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657350), value);
			}
		}
		#endregion //FillColor

		#region FillTransparency
		[Description("Get or sets the annotation fill transparency.")]
		[Category("ICZoneAnnotation")]
		public virtual Byte FillTransparency
		{
			get
			{
				// Render passes this byte as the alpha to Color.FromArgb, so 0 gives an invisible
				// fill and 255 an opaque one, whatever alpha FillColor carries.
				return (Byte)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657334));
			}
			set
			{
				if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657334)).Equals(value))
				{
					SetDirty(true);
				}
				AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), ResourceStringDecoder.DecodeString(-743657334), value);
			}
		}
		#endregion //FillTransparency
	}
}
