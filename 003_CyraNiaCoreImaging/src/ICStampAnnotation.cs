/*
 * Describes a stamp annotation's text, font, angle and color through public properties that read
 * and write keyed entries in the inherited attribute store, with colors converted by
 * UnitsConverter both ways.
 */
using System.Drawing;
using System.ComponentModel;
using CyraNia.Environment;
using CyraNia.Utilities;


namespace CyraNia.Core.Imaging
{
	/// <summary>
    /// The ICStampAnnotation class.
    /// Represents an stamp annotation.
	/// </summary> 
	public class ICStampAnnotation : ICAnnotationObject
	{
		private ICFont textFont;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ICStampAnnotation()
		{
		}

		#region Public properties
		[Description("Get or sets the annotation text font.")]
        [Category("ICStampAnnotation")]
        public ICFont TextFont
        {
            // The font goes into the store under Font and comes back through a cast to ICFont, so
            // any other type under this key throws InvalidCastException.
            get { return (ICFont)base.GetAttribute("Font"); }
            set { base.SetAttribute("Font", value);  }
        }

        [Description("Get or sets the annotation text.")]
        [Category("ICStampAnnotation")]
        public string Text
        {
            get { return (string)base.GetAttribute("Text"); }
            set { base.SetAttribute("Text", value); }
        }

        [Description("Get or sets the annotation text angle.")]
        [Category("ICStampAnnotation")]
        public double TextAngle
        {
            // A null entry reads as 0, and this setter applies no range check, so an angle of 370
            // is passed on as 370.
            get { return System.Convert.ToDouble(base.GetAttribute("Angle")); }
            set { base.SetAttribute("Angle", value); }
        }

        [Description("Get or sets the annotation text color.")]
        [Category("ICStampAnnotation")]
        public Color TextColor
        {
            get { return (Color)UnitsConverter.ColorFromMSTextAnnotation((string)(base.GetAttribute("Color"))); }
            set { base.SetAttribute("Color", UnitsConverter.ColorToMSTextAnnotation(value)); }
        }

        /// <summary>
        /// Unlike the other properties, this flag is held in the object itself rather than in the
        /// attribute store, and only this assembly can see it.
        /// </summary>
        internal bool shouldSerializeBaseLineStartUnits
        {
            get;
            set;
        }

		#endregion					

	}
}
