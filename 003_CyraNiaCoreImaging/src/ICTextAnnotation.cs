/*
 * Describes a text annotation with border, fill, font, text and color properties, each a typed
 * view over a keyed entry in the inherited attribute store. The border and fill members use the
 * same keys and conversions as the shape annotation properties, so code reading LineW, LineC,
 * FillBk, FillC or FillClrTransp sees one format for both kinds. Colors go through UnitsConverter
 * in both directions, while the font and text are passed to the store unconverted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using CyraNia.Environment;
using CyraNia.Utilities;

namespace CyraNia.Core.Imaging
{
	/// <summary>
    /// The ICTextAnnotation class.
    /// Represents a text annotation.
	/// </summary> 
	public class ICTextAnnotation : ICAnnotationObject
	{
		private ICFont textFont;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ICTextAnnotation()
		{
		}

		#region Public properties

        [Category("ICTextAnnotation")]
        [Description("Get or sets the annotation border line width.")]
        public virtual double LineWidth
        {
            get { return Convert.ToDouble((base.GetAttribute("LineW"))); }
            set { base.SetAttribute("LineW", value); }
        }

        [Category("ICTextAnnotation")]
        [Description("Get or sets the annotation border line color.")]
        public virtual Color LineColor
        {
            get { return (Color)UnitsConverter.ColorFromMSTextAnnotation((string)(base.GetAttribute("LineC"))); }
            set { base.SetAttribute("LineC", UnitsConverter.ColorToMSTextAnnotation(value)); }
        }

        [Description("Get or sets the annotation has back color.")]
        [Category("ICTextAnnotation")]
        public virtual bool Fill
        {
            // Convert.ToBoolean gives false for a null entry, so a null fill reads as off.
            get { return Convert.ToBoolean(base.GetAttribute("FillBk")); }
            set { base.SetAttribute("FillBk", value); }
        }

        [Description("Get or sets the annotation fill color.")]
        [Category("ICTextAnnotation")]
        public virtual Color FillColor
        {
            get { return (Color)UnitsConverter.ColorFromMSTextAnnotation((string)(base.GetAttribute("FillC"))); }
            set { base.SetAttribute("FillC", UnitsConverter.ColorToMSTextAnnotation(value)); }
        }

        [Category("ICTextAnnotation")]
        [Description("Get or sets the annotation fill transparency.")]
        public virtual byte FillTransparency
        {
            // Convert.ToByte throws OverflowException when the stored number is above 255 or below
            // 0.
            get { return Convert.ToByte((base.GetAttribute("FillClrTransp"))); }
            set { base.SetAttribute("FillClrTransp", value); }
        }

        [Category("ICTextAnnotation")]
        [Description("Get or sets the annotation text font.")]
        public ICFont TextFont
        {
            // Any entry under Font that is neither an ICFont nor null makes this cast throw
            // InvalidCastException.
            get { return (ICFont)base.GetAttribute("Font"); }
            set { base.SetAttribute("Font", value); }
        }

        [Description("Get or sets the annotation text.")]
        [Category("ICTextAnnotation")]
        public string Text
        {
            get { return (string)base.GetAttribute("Text"); }
            set { base.SetAttribute("Text", value); }
        }

        [Description("Get or sets the annotation text color.")]
        [Category("ICTextAnnotation")]
        public Color TextColor
        {
            // The Color key has the same name as the one behind the stamp annotation's TextColor,
            // and the stored entry must be a string or null for the cast to succeed.
            get { return (Color)UnitsConverter.ColorFromMSTextAnnotation((string)(base.GetAttribute("Color"))); }
            set { base.SetAttribute("Color", UnitsConverter.ColorToMSTextAnnotation(value)); }
        }

		#endregion
	}
}
