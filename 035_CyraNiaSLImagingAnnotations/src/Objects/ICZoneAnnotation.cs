using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraNia.SL.Utilities;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
    /// <summary>
    /// Defines an image space annotation zone. 
    /// This class cannot be used alone. 
    /// An image space zone defining the visible image for the Overview annotation will be used instead.
    /// </summary>
    public abstract class ICZoneAnnotation : ICAnnotationObject
    {
        /// <summary>
        /// Get or sets the annotation zone ID.
        /// </summary>
        [Category("ICZoneAnnotation")]
        [DescriptionAttribute("Get or sets the annotation zone ID.")]
        public virtual int ZoneID
        {
            // The stored value is unboxed straight to int, so it must have been stored as an int;
            // another boxed numeric type would throw on read.
            get { return (int)GetValue("ZoneID"); }

            set
            {
                // Before initialization, setting any of these properties stores the value without
                // raising ZoneChanged.
                if (IsSettingInitialized())
                {
                    // Equals compares the boxed stored value, so only a real change notifies.
                    // ZoneChanged is raised before the store, so handlers reading ZoneID still see
                    // the old value.
                    if (!GetValue("ZoneID").Equals(value))
                        SetInValidState(true);
                }
                SetValue("ZoneID", value);
            }
        }

        /// <summary>
        /// Get or sets the annotation border line width.
        /// </summary>
        [Category("ICZoneAnnotation")]
        [DescriptionAttribute("Get or sets the annotation border line width.")]
        public virtual double LineWidth
        {
            get { return (double)GetValue("LineWidth"); }
            set
            {
                if (IsSettingInitialized())
                {
                    if (!GetValue("LineWidth").Equals(value))
                        SetInValidState(true);
                }
                // The change notification comes before this range check. A width of 0 or less can
                // therefore raise ZoneChanged and then throw, and the old width is kept.
                if (value > 0)
                    SetValue("LineWidth", value);
                else
                    throw new System.ArgumentOutOfRangeException("LineWidth", "LineWidth must be greater than 0.");
            }
        }

        /// <summary>
        /// Get or sets the annotation border line color.
        /// </summary>       
        [Category("ICZoneAnnotation")]
        [DescriptionAttribute("Get or sets the annotation border line color.")]
        public virtual System.Windows.Media.Color LineColor
        {
            get { return (System.Windows.Media.Color)GetValue("LineColor"); }
            set
            {
                if (IsSettingInitialized())
                {
                    if (!GetValue("LineColor").Equals(value))
                        SetInValidState(true);
                }
                SetValue("LineColor", value);
            }
        }

        /// <summary>
        /// Get or sets the annotation has back color.
        /// </summary>
        [Category("ICZoneAnnotation")]
        [DescriptionAttribute("Get or sets the annotation has back color.")]
        public virtual bool Fill
        {
            get { return (bool)GetValue("Fill"); }
            set
            {
                if (IsSettingInitialized())
                {
                    if (!GetValue("Fill").Equals(value))
                        SetInValidState(true);
                }
                SetValue("Fill", value);
            }
        }

        /// <summary>
        /// Get or sets the annotation fill color.
        /// </summary>
        [Category("ICZoneAnnotation")]
        [DescriptionAttribute("Get or sets the annotation fill color.")]
        public virtual System.Windows.Media.Color FillColor
        {
            // The alpha channel of this colour is not used when drawing. DrawView replaces it with
            // FillTransparency.
            get { return (System.Windows.Media.Color)GetValue("FillColor"); }
            set
            {
                if (IsSettingInitialized())
                {
                    if (!GetValue("FillColor").Equals(value))
                        SetInValidState(true);
                }
                SetValue("FillColor", value);
            }
        }

        /// <summary>
        /// Get or sets the annotation fill transparency.
        /// </summary>
        [Category("ICZoneAnnotation")]
        [DescriptionAttribute("Get or sets the annotation fill transparency.")]
        public virtual byte FillTransparency
        {
            // This is used as the alpha of the fill only when Fill is true: 0 is fully transparent
            // and 255 is opaque.
            get { return (byte)GetValue("FillTransparency"); }
            set
            {
                if (IsSettingInitialized())
                {
                    if (!GetValue("FillTransparency").Equals(value))
                        SetInValidState(true);
                }
                SetValue("FillTransparency", value);
            }
        }
    }
}
