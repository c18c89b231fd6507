/*
 * Wraps a stored OCR-zone annotation and exposes its OCR settings as designer properties, each
 * read and written by string key on the wrapped object through AnnotationPropertyAccessor. Setters
 * mark the annotation dirty only while change tracking is on and the stored value differs, then
 * store the new value either way. Render paints an optional translucent fill and a border scaled
 * to the canvas zoom, then draws the hit-test handles. After that it turns change tracking on, so
 * setter calls made after a visible render can mark the annotation dirty.
 */
using CyraNia.Win32.Imaging.Annotations.Objects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    /// <summary>
    /// Fill, FillColor, FillTransparency, LineColor and LineWidth, which Render reads, come from
    /// the base chain rather than this class.
    /// </summary>
    public class ICOCRZoneAnnotation : ICZoneAnnotation
    {
        /// <summary>
        /// Creates the annotation on a new stored OCRZone annotation, as ICTextAnnotation does.
        /// </summary>
        public ICOCRZoneAnnotation()
        {
            // The wrapped object must be set first, because every property getter and setter goes
            // through GetWrappedObject().
            SetWrappedObject(new CyraNia.Imaging.Annotations.Objects.ICOCRZoneAnnotation());
            SetAnnotationObjectType(AnnotationType.OCRZoneAnnotation);
        }

        #region properties
        [Description("Get or sets the annotation OCR result.")]
        [Category("ICOCRZoneAnnotation")]
        public string OCRResult
        {
            get
            {
                // The `as` cast yields null instead of throwing when the stored value is missing
                // or is not a string.
                return AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyOCRResult") as string;
            }
            set
            {
                // object.Equals is used because either side may be null. The non-string setters
                // below call Equals on the stored value itself, so they need that value to be
                // present.
                if (GetChangeTracking() && !object.Equals(AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyOCRResult"), value))
                {
                    SetDirty(true);
                }
                // The value is stored even when tracking is off or the value is unchanged; only
                // the dirty flag depends on the comparison.
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyOCRResult", value);
            }
        }
        [Description("Get or sets the application of the configured annotation OCR settings.")]
        [Category("ICOCRZoneAnnotation")]
        public Boolean ApplyAnnotationOCRSettings
        {
            get
            {
                // Unboxing requires a boxed Boolean under this key; a null or differently typed
                // stored value throws.
                return (Boolean)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyApplyAnnotationOCRSettings");
            }
            set
            {
                // Equals on the boxed stored value compares by value: stored true and incoming
                // true leave the dirty flag alone.
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyApplyAnnotationOCRSettings").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyApplyAnnotationOCRSettings", value);
            }
        }
        [Description("Get or sets the append annotation OCR result.")]
        [Category("ICOCRZoneAnnotation")]
        public Boolean AppendData
        {
            get
            {
                return (Boolean)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyAppendData");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyAppendData").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyAppendData", value);
            }
        }  
        [Description("Get or sets the annotation OCR language.")]
        [Category("ICOCRZoneAnnotation")]
        public ICImageOCRLanguages OCRLanguage
        {
            get
            {
                // Unboxing to the enum succeeds for a value boxed as ICImageOCRLanguages or as its
                // underlying integral type; anything else throws.
                return (ICImageOCRLanguages)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyOCRLanguage");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyOCRLanguage").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyOCRLanguage", value);
            }
        }
        [Description("Get or sets the annotation OCR type.")]
        [Category("ICOCRZoneAnnotation")]
        public ICImageOCRType OCRType
        {
            get
            {
                return (ICImageOCRType)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyOCRType");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyOCRType").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICOCRZoneAnnotationPropertyOCRType", value);
            }
        }
        #endregion

        #region ICAnnotationObject methods
        #region internal methods
        /// <summary>
        /// inner method to draw the annotation object.
        /// </summary>
        /// <param name="canvas"></param>
        internal override void Render(ImgEdit.ImgEditCanvas canvas)
        {
            // Hidden zones draw nothing, not even handles, and leave change tracking as it was.
            if (!IsVisible)
                return;

            // Location and size are converted to canvas pixels at the current zoom. Both feed the
            // rectangle here and the handle drawing at the end.
            Point pointLocation = GetCanvasPoint(canvas, canvas.Scale);
            Size pointSize = GetScaledSize(canvas.Scale);

            // The container scopes graphics state, so changes made between here and EndContainer
            // are restored afterwards.
            GraphicsContainer container = canvas.Canvas.BeginContainer();
            Matrix oldMatrix = canvas.Canvas.Transform;
            Rectangle rect = new Rectangle(pointLocation, pointSize);
            
            if (Fill)
            {
                // FillTransparency becomes the alpha channel: 0 is invisible and 255 opaque, so
                // 128 gives a half see-through fill.
                canvas.Canvas.FillRectangle(new SolidBrush(Color.FromArgb(FillTransparency, FillColor)), rect);
            }

            // Border width follows the zoom: LineWidth 2 at Scale 1.5 gives a 3-pixel pen.
            Pen linePen = new Pen(LineColor, (float)(LineWidth * canvas.Scale));
            canvas.Canvas.DrawRectangle(linePen, rect);

            // end graphics container.
            canvas.Canvas.EndContainer(container);

            linePen.Dispose();
            // Handles are drawn after the container has ended, using the same scaled location and
            // size as the rectangle, along with the current selection state.
            GetHitTester().DrawHandles(canvas, canvas.Scale, pointLocation, pointSize, IsSelected);
            // Tracking is switched on after each visible render, so later property changes can
            // mark the annotation dirty.
            SetChangeTracking(true);
        }
        /// <summary>
        /// Left empty because this class keeps no cached member that must be reloaded when the
        /// wrapped object changes, unlike the stamp and text annotations, which refresh their
        /// fonts.
        /// </summary>
        internal override void OnWrappedChanged()
        {
        }
        #endregion
        #endregion
    }
   
}
