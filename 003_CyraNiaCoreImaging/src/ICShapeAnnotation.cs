/*
 * Gives shape annotations typed access to their border, fill and path settings. Each property
 * converts between a .NET type and a value kept under a string key in the inherited attribute
 * store. Colors pass through UnitsConverter in both directions, so the stored form is whatever
 * that converter produces rather than a Color.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using CyraNia.Environment;
using CyraNia.Utilities;

namespace CyraNia.Core.Imaging
{
	/// <summary>
	/// The abstract ICShapeAnnotation class.
	/// Represents an shape annotation.
	/// </summary> 
	public abstract class ICShapeAnnotation : ICAnnotationObject
	{	
        #region Public properties

        
        [Description("Get or sets the annotation border line width.")]
        [Category("ICShapeAnnotation")]
        public virtual double LineWidth
        {
            get { return Convert.ToDouble((base.GetAttribute("LineW"))); }
            set { base.SetAttribute("LineW", value); }
        }

        [Category("ICShapeAnnotation")]
        [Description("Get or sets the annotation border line color.")]
        public virtual Color LineColor
        {
            // The stored entry must be a string or null, since the direct string cast throws on
            // any other type.
            get { return (Color)UnitsConverter.ColorFromMSTextAnnotation((string)(base.GetAttribute("LineC"))); }
            set { base.SetAttribute("LineC", UnitsConverter.ColorToMSTextAnnotation(value)); }
        }

        [Category("ICShapeAnnotation")]
        [Description("Get or sets the annotation has back color.")]
        public virtual bool Fill
        {
            get { return Convert.ToBoolean(base.GetAttribute("FillBk")); }
            set { base.SetAttribute("FillBk", value); }
        }

        [Category("ICShapeAnnotation")]
        [Description("Get or sets the annotation fill color.")]
        public virtual Color FillColor
        {
            get { return (Color)UnitsConverter.ColorFromMSTextAnnotation((string)(base.GetAttribute("FillC"))); }
            set { base.SetAttribute("FillC", UnitsConverter.ColorToMSTextAnnotation(value)); }
        }

        [Category("ICShapeAnnotation")]
        [Description("Get or sets the annotation fill transparency.")]
        public virtual byte FillTransparency
        {
            // Convert.ToByte throws OverflowException for a stored number outside 0 to 255, such
            // as 300.
            get { return Convert.ToByte((base.GetAttribute("FillClrTransp"))); }
            set { base.SetAttribute("FillClrTransp", value); }
        }

        [Description("Gets or sets the path data.")]
        [Category("ICShapeAnnotation")]
        public string Data
        {
            get { return (string)base.GetAttribute("Data"); }
            set { base.SetAttribute("Data", value); }
        }

        #endregion		
	}
}
