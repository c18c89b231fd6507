using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    /// <summary>
    /// Barcode settings live as named entries behind AnnotationPropertyAccessor, not in fields. The
    /// getter and setter of each property must use the same key string.
    /// </summary>
    public class ICBarcodeZoneAnnotation : ICZoneAnnotation
    {
        /// <summary>
        /// Creates the annotation on a new stored BarcodeZone annotation, as ICTextAnnotation does.
        /// </summary>
        public ICBarcodeZoneAnnotation()
        {
            SetWrappedObject(new CyraNia.Imaging.Annotations.Objects.ICBarcodeZoneAnnotation());
            SetAnnotationObjectType(AnnotationType.BarcodeZoneAnnotation);
        }

        #region s_method

        /// <summary>
        /// Get or sets the annotation Barcode result.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the annotation Barcode result.")]
        [System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
        public string BarcodeResult
        {
            get
            {
                // "as string" yields null rather than throwing when the stored value is missing or
                // is not a string.
                return AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "BarcodeResult") as string;
            }
            set
            {
                // Only when GetChangeTracking() is true is the old value compared. If it
                // differs, SetDirty(true) runs before the new value is stored.
                // Assigning an equal value skips that call. object.Equals also takes a null stored
                // value.
                if (GetChangeTracking() && !object.Equals(AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "BarcodeResult"), value))
                    SetDirty(true);

                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "BarcodeResult", value);
            }
        }

        /// <summary>
        /// Get or sets the application of the configured annotation Barcode settings.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the application of the configured annotation Barcode settings.")]
        [System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
        public bool ApplyAnnotationBarcodeSettings
        {
            get
            {
                // Unboxing cast: it throws NullReferenceException if nothing is stored, and
                // InvalidCastException if the stored value is not a bool.
                return (bool)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ApplyAnnotationBarcodeSettings");
            }
            set
            {
                // The new value is boxed, so Equals compares by value: assigning true over a
                // stored true does not call SetDirty.
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ApplyAnnotationBarcodeSettings").Equals(value))
                    SetDirty(true);

                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ApplyAnnotationBarcodeSettings", value);
            }
        }

        /// <summary>
        /// Get or sets the annotation Barcode type.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the annotation Barcode type.")]
        [System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
        public ICImageBarcodeType BarcodeType
        {
            get
            {
                // Unboxing cast: it throws if nothing of the enum type is stored under
                // "BarcodeType".
                return (ICImageBarcodeType)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "BarcodeType");
            }
            set
            {
                // A boxed enum compares by value, so re-assigning the current type leaves
                // SetDirty uncalled.
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "BarcodeType").Equals(value))
                    SetDirty(true);

                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "BarcodeType", value);
            }
        }

        /// <summary>
        /// Get or sets the annotation Barcode orientation.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the annotation Barcode orientation.")]
        [System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
        public ICImageBarcodeOrientation BarcodeOrientation
        {
            get
            {
                return (ICImageBarcodeOrientation)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "BarcodeOrientation");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "BarcodeOrientation").Equals(value))
                    SetDirty(true);

                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "BarcodeOrientation", value);
            }
        }

        /// <summary>
        /// Get or sets the stop on first result.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the stop on first result.")]
        [System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
        public bool StopOnFirstResult
        {
            get
            {
                return (bool)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "StopOnFirstResult");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "StopOnFirstResult").Equals(value))
                    SetDirty(true);

                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "StopOnFirstResult", value);
            }
        }

        /// <summary>
        /// Get or sets the append annotation Barcode result.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the append annotation Barcode result.")]
        [System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
        public bool AppendData
        {
            get
            {
                return (bool)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "AppendData");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "AppendData").Equals(value))
                    SetDirty(true);

                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "AppendData", value);
            }
        }
        #endregion
        #region o_method

        internal override void Render(ImgEdit.ImgEditCanvas ct)
        {
            if (!IsVisible)
                return;

            System.Drawing.Point pt = GetCanvasPoint(ct, ct.Scale);
            System.Drawing.Size sz = GetScaledSize(ct.Scale);
            System.Drawing.Drawing2D.GraphicsContainer backedUpState = ct.Canvas.BeginContainer();
            System.Drawing.Drawing2D.Matrix saveMatrix = ct.Canvas.Transform;
            System.Drawing.Rectangle Rect = new Rectangle(pt, sz);

            // The fill is drawn before the outline so it cannot cover the border. FillTransparency
            // becomes the alpha after an int cast, and FromArgb throws ArgumentException unless
            // that alpha is within 0 to 255.
            if (Fill)
                ct.Canvas.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb((int)FillTransparency, FillColor)), Rect);

            System.Drawing.Pen p = new System.Drawing.Pen(this.LineColor, (float)(this.LineWidth * ct.Scale));
            ct.Canvas.DrawRectangle(p, Rect);
            
            ct.Canvas.EndContainer(backedUpState);
            p.Dispose();

            // Handles are drawn last, so they sit above both the fill and the outline.
            GetHitTester().DrawHandles(ct, ct.Scale, pt, sz, IsSelected);
            SetChangeTracking(true);
        }

        internal override void OnWrappedChanged()
        {

        }

        #endregion
    }
}
