/*
 * Base class for shape annotations, such as the ellipse and rectangle annotations, holding border
 * and fill settings in the inherited property table. Each virtual property reads its value back
 * with a cast, and subclasses may override it. Once settings are initialized, assigning a
 * different value flags the annotation as changed, following the same pattern as the other
 * annotation properties.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Controls;
using CyraNia.SL.AppResources;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
	/// <summary>
	/// The <b>ICAnnotationShape</b> is the base class for all shape annotation.
	/// </summary>
	public abstract class ICShapeAnnotation : ICAnnotationObject
	{
		#region Properties
		[Description("Get or sets the annotation border line width.")]
		[Category("ICShapeAnnotation")]
		public virtual double LineWidth
		{
			get { return (double)m_hAnnotationProperties[_ICLineWidth]; }
			set
			{
				// `!(value > 0)` rejects zero, negative values and `NaN`, since `NaN > 0` is
				// false. It throws before the stored width changes.
				if (!(value > 0))
					throw new ArgumentOutOfRangeException(_ICLineWidth, ImgAnnotationRes._ICExceptionOutOfMinSize);

				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICLineWidth].Equals(value))
						SetInValidState(true);

				m_hAnnotationProperties[_ICLineWidth] = value;
			}
		}

		[Description("Get or sets the annotation border line color.")]
		[Category("ICShapeAnnotation")]
		public virtual Color LineColor
		{
			get { return (Color)m_hAnnotationProperties[_ICLineColor]; }
			set
			{
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICLineColor].Equals(value))
						SetInValidState(true);

				m_hAnnotationProperties[_ICLineColor] = value;
			}
		}

		/// <summary>
		/// When false, drawing uses a transparent fill and ignores `FillColor` and
		/// `FillTransparency`.
		/// </summary>
		[Description("Get or sets the annotation has back color.")]
		[Category("ICShapeAnnotation")]
		public virtual bool Fill
		{
			get { return (bool)m_hAnnotationProperties[_ICHasFill]; }
			set
			{
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICHasFill].Equals(value))
						SetInValidState(true);

				m_hAnnotationProperties[_ICHasFill] = value;
			}
		}

		[Description("Get or sets the annotation fill color.")]
		[Category("ICShapeAnnotation")]
		public virtual Color FillColor
		{
			get { return (Color)m_hAnnotationProperties[_ICFillColor]; }
			set
			{
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICFillColor].Equals(value))
						SetInValidState(true);

				m_hAnnotationProperties[_ICFillColor] = value;
			}
		}

		[Description("Get or sets the annotation fill transparency.")]
		[Category("ICShapeAnnotation")]
		public virtual byte FillTransparency
		{
			// The byte is used as the fill color's alpha when drawing: 0 is fully transparent and
			// 255 fully opaque.
			get { return (byte)m_hAnnotationProperties[_ICFillTransparency]; }
			set
			{
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICFillTransparency].Equals(value))
						SetInValidState(true);

				m_hAnnotationProperties[_ICFillTransparency] = value;
			}
		}
		#endregion // Properties
	}
}
