using System;
using System.ComponentModel;
using System.Drawing;
using CyraNia.Environment;
using CyraNia.Utilities;

namespace CyraNia.Core.Imaging
{
	/// <summary>
    ///  The abstract ICZoneAnnotation class.
    ///  Represents an zone annotation.
	/// </summary> 
	public abstract class ICZoneAnnotation : ICAnnotationObject
	{
		#region Public Properties

        /// <summary>
        /// Gets or sets the zone id.
        /// </summary>
        [Category("ICZoneAnnotation"), Description("Get or sets the annotation zone ID.")]
        public virtual int ZoneID
        {
            // Convert.ToInt32 of a null attribute returns 0, so an unset zone reads as ID 0; a
            // value outside the int range throws OverflowException.
            get { return Convert.ToInt32((base.GetAttribute("Zone_ID"))); ; }
            set { base.SetAttribute("Zone_ID", value); }
        }

        /// <summary>
        /// Gets or sets the annotation border line width.
        /// </summary>
        [Description("Get or sets the annotation border line width."), Category("ICZoneAnnotation")]
        public virtual double LineWidth
        {
            get { return Convert.ToDouble((base.GetAttribute("LineW"))); }
            set { base.SetAttribute("LineW", value); }
        }

        /// <summary>
        /// Gets or sets the annotation border line color.
        /// </summary>
        [Description("Get or sets the annotation border line color."), Category("ICZoneAnnotation")]
        public virtual Color LineColor
        {
            // The colour is stored as a string in the converter's format under "LineC"; any other
            // stored type fails the string cast.
            get { return (Color)UnitsConverter.ColorFromMSTextAnnotation((string)(base.GetAttribute("LineC"))); }
            set { base.SetAttribute("LineC", UnitsConverter.ColorToMSTextAnnotation(value)); }
        }

        /// <summary>
        /// Gets or sets the annotation fill back color attribute.
        /// </summary>
        [Category("ICZoneAnnotation"), Description("Get or sets the annotation has back color.")]
        public virtual bool Fill
        {
            // An unset "FillBk" reads as false, so the zone reads as unfilled by default.
            get { return Convert.ToBoolean(base.GetAttribute("FillBk")); }
            set { base.SetAttribute("FillBk", value); }
        }

        /// <summary>
        /// Gets or sets the annotation fill color attribute.
        /// </summary>
        [Category("ICZoneAnnotation"), Description("Get or sets the annotation fill color.")]
        public virtual Color FillColor
        {
            // The fill colour shares the converter and attribute name "FillC" with the other
            // annotation types.
            get { return (Color)UnitsConverter.ColorFromMSTextAnnotation((string)(base.GetAttribute("FillC"))); }
            set { base.SetAttribute("FillC", UnitsConverter.ColorToMSTextAnnotation(value)); }
        }

        /// <summary>
        /// Gets or sets the annotation transparency attribute.
        /// </summary>
        [Category("ICZoneAnnotation"), Description("Get or sets the annotation fill transparency.")]
        public virtual byte FillTransparency
        {
            // Convert.ToByte throws OverflowException for values outside 0 to 255, and a null
            // attribute reads as 0.
            get { return Convert.ToByte((base.GetAttribute("FillClrTransp"))); }
            set { base.SetAttribute("FillClrTransp", value); }
        }


        #endregion

    }
}
