/*
 * Keeps the border and fill settings shared by shape annotations (line width and color, a fill
 * flag, fill color, fill alpha and a data string) in the inherited VariantStorage, keyed by the
 * Shared constants. Each getter unboxes the stored object into the property type. Each setter
 * marks the object as changed only once _InitComplete is set and the new value differs from the
 * stored one. It then writes the value, so values set during initialization leave the changed
 * state alone.
 */
using CyraNia.Imaging.Annotations;
using CyraNia.Shared;
using System;
using System.Windows.Media;
using System.ComponentModel;
using CyraNia.WPF.AppResources;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
    public abstract class ICShapeAnnotation : ICAnnotationObject
    {
        [Description("Get or sets the annotation border line width.")]
        [Category("ICShapeAnnotation")]
        public virtual double LineWidth
        {
            get
            {
                // The cast unboxes, so the slot must hold a boxed double; a boxed int or float
                // would throw InvalidCastException here.
                return (double)VariantStorage[Shared.Constants.LineWidth];
            }
            set
            {
                // Zero and negative widths are rejected, and so is NaN, because every comparison
                // with NaN is false; 0.5 is accepted.
                if (value > 0)
                {
                    // Equals on the boxed stored value compares by value, so setting 2.0 over a
                    // stored 2.0 leaves the changed state untouched.
                    if (_InitComplete && !VariantStorage[Shared.Constants.LineWidth].Equals(value))
                        SetChangedState(true);
                    VariantStorage[Shared.Constants.LineWidth] = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException(Shared.Constants.LineWidth, global::AppResourceLibrary.GetRes(AppResourceLibrary.IDC_MSG_L_LINE_WIDTH_GT_ZERO));
                }
            }
        }
        [Description("Get or sets the annotation border line color.")]
        [Category("ICShapeAnnotation")]
        public virtual Color LineColor
        {
            get
            {
                return (Color)VariantStorage[Shared.Constants.LineColor];
            }
            set
            {
                // Both colors are compared as Color structs, so the A, R, G and B channels must
                // all match for the set to count as no change.
                if (_InitComplete == true)
                    if (!(((Color)VariantStorage[Shared.Constants.LineColor]).Equals((System.Windows.Media.Color)value) == true))
                        SetChangedState(true);
                VariantStorage[Shared.Constants.LineColor] = value;
            }
        }

        [Description("Get or sets the annotation has back color.")]
        [Category("ICShapeAnnotation")]
        public virtual bool Fill
        {
            get
            {
                return (bool)(VariantStorage[Shared.Constants.Filled]);
            }
            set
            {
                if (_InitComplete)
                    if (! VariantStorage[Constants.Filled].Equals(value))
                        SetChangedState(true);
                VariantStorage[Shared.Constants.Filled] = value;
            }
        }
        [Description("Get or sets the annotation fill color.")]
        [Category("ICShapeAnnotation")]
        public virtual Color FillColor
        {
            get
            {
                return (Color)VariantStorage[Shared.Constants.FillColor];
            }
            set
            {
                if (_InitComplete == true)
                    if (!(((Color)VariantStorage[Shared.Constants.FillColor]).Equals((System.Windows.Media.Color)value) == true))
                        SetChangedState(true);
                VariantStorage[Shared.Constants.FillColor] = value;
            }
        }
        [Description("Get or sets the annotation fill transparency.")]
        [Category("ICShapeAnnotation")]
        public virtual byte FillTransparency
        {
            get
            {
                // Stored as a byte, so the alpha range is 0 to 255; the Equals check below only
                // matches when the stored object is also a boxed byte.
                return (byte)VariantStorage[Shared.Constants.FillAlpha];
            }
            set
            {
                if (_InitComplete)
                    if (!VariantStorage[Constants.FillAlpha].Equals(value))
                        SetChangedState(true);
                VariantStorage[Shared.Constants.FillAlpha] = value;
            }
        }

        [Description("Get or sets the data values.")]
        [Category("ICShapeAnnotation")]
        public virtual string Data
        {
            get
            {
                // ToString returns the text form of whatever object is stored, not only a string.
                return VariantStorage[Constants.Data].ToString();
            }
            set
            {
                if (_InitComplete)
                    if (!VariantStorage[Constants.Data].Equals(value))
                        SetChangedState(true);
                VariantStorage[Constants.Data] = value;
            }
        }
    }
    
}
