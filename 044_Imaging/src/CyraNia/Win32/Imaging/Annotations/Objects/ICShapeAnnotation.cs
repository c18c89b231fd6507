/*
 * Base for annotations drawn as outlined, optionally filled shapes, holding the border and
 * background settings they share. Each property reads and writes its value by string key on the
 * wrapped object through AnnotationPropertyAccessor, and colors go through its color-specific get
 * and set calls. Setters mark the annotation dirty only when change tracking is on and the stored
 * value differs, then store the new value. Subclasses decide when tracking is switched on and how
 * these values are drawn.
 */
using CyraNia.Win32.Imaging.Annotations.Objects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    /// <summary>
    /// Every property is virtual, so a subclass can override how a value is read, compared or
    /// stored.
    /// </summary>
    public abstract class ICShapeAnnotation : ICAnnotationObject
    {
        #region properties

        [Description("Get or sets the annotation border line width.")]
        [Category("ICShapeAnnotation")]
        public virtual double LineWidth
        {
            get
            {
                // Unboxing requires the stored value to be a boxed double; a boxed int or float
                // under this key would throw.
                return (double)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyLineWidth");
            }
            set
            {
                // Zero and negative widths are rejected before anything changes, so neither the
                // dirty flag nor the stored value is touched. For example, 0.5 is accepted and 0
                // throws.
                if (value > 0)
                {
                    if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyLineWidth").Equals(value))
                    {
                        SetDirty(true);
                    }
                    AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyLineWidth", value);
                    return;
                }
                // The exception's parameter name is the storage key, not the property name.
                throw new ArgumentOutOfRangeException("ICShapeAnnotationPropertyLineWidth", ExceptionDefinitions.Instance().ValueSetValueMoreThanZero());
            }
        }
        [Description("Get or sets the annotation border line color.")]
        [Category("ICShapeAnnotation")]
        public virtual Color LineColor
        {
            get
            {
                return AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyLineColor");    
            }
            set
            {
                // Color.Equals also compares a color's name state, so a named color and an unnamed
                // color with the same ARGB value count as a change and set the dirty flag.
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyLineColor").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyLineColor", value);
            }
        }
        [Description("Get or sets the annotation has back color.")]
        [Category("ICShapeAnnotation")]
        public virtual Boolean Fill
        {
            get
            {
                // Fill only switches the background on; its color and opacity come from FillColor
                // and FillTransparency.
                return (Boolean)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFill");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFill").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFill", value);
            }
        }
        [Description("Get or sets the annotation fill color.")]
        [Category("ICShapeAnnotation")]
        public virtual Color FillColor
        {
            get
            {
                return AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyFillColor");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyFillColor").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyFillColor", value);
            }
        }
        [Description("Get or sets the annotation fill transparency.")]
        [Category("ICShapeAnnotation")]
        public virtual Byte FillTransparency
        {
            get
            {
                // The stored value must be boxed as a Byte. Its 0–255 range comes from the type
                // itself, so the setter needs no range check.
                return (Byte)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFillTransparency");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFillTransparency").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFillTransparency", value);
            }
        }
        #endregion
    }
}
