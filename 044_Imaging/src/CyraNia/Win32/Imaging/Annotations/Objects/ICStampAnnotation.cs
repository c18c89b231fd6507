/*
 * Wraps a stored stamp annotation that draws a text string inside a square frame, optionally
 * rotated about the frame's centre. Text, color and angle live on the wrapped object under string
 * keys, while the font is an ICFont kept in a field and reloaded from the wrapped object whenever
 * OnWrappedChanged runs. Render measures the text and resizes the frame to a square. It recentres
 * the annotation once when SetCenteringPending(true) was called, rotates by the text angle plus
 * the page rotation, and draws the text centred in the frame. Last, it draws the handles and turns
 * change tracking on.
 */
using CyraNia.Win32.Imaging.Annotations.Objects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    public class ICStampAnnotation : ICAnnotationObject
    {
        #region fields
        /// <summary>
        /// Kept as a local wrapper, unlike the other properties; its settings are refilled from the
        /// wrapped object's font in the constructor and in OnWrappedChanged.
        /// </summary>
        private ICFont textFont;
        /// <summary>
        /// When set, the next render treats the current location as the desired centre, shifts the
        /// location by half the frame size, and then clears the flag.
        /// </summary>
        private bool centeringPending = false;
        #endregion

        #region constructors
        /// <summary>
        /// Create a ICStampAnnotation object and initialize.
        /// </summary>
        public ICStampAnnotation()
        {
            CyraNia.Imaging.Annotations.Objects.ICStampAnnotation temp = new CyraNia.Imaging.Annotations.Objects.ICStampAnnotation();
            SetWrappedObject(temp);
            textFont = new ICFont();
            // The wrapper is filled from the new wrapped object's own font, so both start with the
            // same settings.
            textFont.InitializeICFont(temp.TextFont);

            SetAnnotationObjectType(AnnotationType.StampAnnotation);
        }
        #endregion

        [Category("ICStampAnnotation")]
        [Description("Get or sets the annotation text font.")]
        public ICFont TextFont
        {
            get
            {
                return textFont;
            }
            set
            {
                // Assigning replaces only the local wrapper: nothing is written to the wrapped
                // object and the dirty flag is not touched.
                this.textFont = value;
            }
        }
        [Description("Get or sets the annotation text.")]
        [Category("ICStampAnnotation")]
        public string Text
        {
            get
            {
                // The key is the same text key ICTextAnnotation uses, so both classes store their
                // text under one property name.
                return AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICTextAnnotationPropertyText") as string;
            }
            set
            {
                if (GetChangeTracking() && !object.Equals(AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICTextAnnotationPropertyText"), value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICTextAnnotationPropertyText", value);
            }
        }

        [Category("ICStampAnnotation")]
        [Description("Get or sets the annotation text angle.")]
        public double TextAngle
        {
            get
            {
                return (double)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICStampAnnotationPropertyTextAngle");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICStampAnnotationPropertyTextAngle").Equals(value))
                {
                    SetDirty(true);
                }
                // The accepted range is 0 to 360 inclusive: 360 is stored, while 361 and -1 throw.
                if (value >= 0 && value <= 360)
                {
                    AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICStampAnnotationPropertyTextAngle", value);
                    return;
                }
                throw new ArgumentOutOfRangeException("ICStampAnnotationPropertyTextAngle", ExceptionDefinitions.Instance().AngularRangeError());
            }
        }
        [Description("Get or sets the annotation text color.")]
        [Category("ICStampAnnotation")]
        public Color TextColor
        {
            get
            {
                return AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICTextAnnotationPropertyTextColor");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICTextAnnotationPropertyTextColor").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationColor(GetWrappedObject(), "ICTextAnnotationPropertyTextColor", value);
            }
        }

        internal bool IsCenteringPending()
        {
            return centeringPending;
        }
        internal void SetCenteringPending(bool value)
        {
            centeringPending = value;
        }
        #region ICAnnotationObject methods
        #region internal methods
        /// <summary>
        /// inner method to draw the annotation object.
        /// </summary>
        /// <param name="canvas"></param>
        internal override void Render(ImgEdit.ImgEditCanvas canvas)
        {
            if (!IsVisible)
                return;

            // The measurement uses the unscaled font, so the size is in unzoomed units.
            // CalculateDrawPosition later multiplies it by canvas.Scale to match the scaled font
            // used in DrawString.
            SizeF size = canvas.Canvas.MeasureString(Text, TextFont.InnerTextFont());
            // The frame is resized on every render, so edits to the text or font change its size
            // the next time it is drawn.
            CalculateTextOuterFrameSize(size.Width, size.Height, canvas.Scale);

            if (IsCenteringPending())
            {
                Point textPoint = new Point(); ;
                // Width and Height are the values just set from the measurement. For example,
                // X=200, Y=100 and a 60x60 frame move the location to (170, 70), so the old point
                // becomes the frame's centre.
                textPoint.X = (int)(X - Width / 2d);
                textPoint.Y = (int)(Y - Height / 2d);
                SetLocation(textPoint);
                SetCenteringPending(false);
            }

            Point pointLocation = GetCanvasPoint(canvas,canvas.Scale);
            Size pointSize = GetScaledSize(canvas.Scale);

            GraphicsContainer container = canvas.Canvas.BeginContainer();
            Matrix transform = canvas.Canvas.Transform;

            // A zero text angle with no positive page rotation skips the rotation and keeps the
            // canvas transform as it is.
            if (TextAngle != 0 || GetRotation() > 0)
            {
                PointF center = CalculateTextCenter(pointLocation, pointSize);
                // With Append, the rotation is applied after the existing canvas transform, about
                // the frame centre in canvas pixels, so the text turns in place.
                transform.RotateAt(CalculateTextRotation(TextAngle, GetRotation()),
                    new PointF(center.X, center.Y), MatrixOrder.Append);

                // The changed transform lasts only until EndContainer restores the state saved
                // when the container began.
                canvas.Canvas.Transform = transform;
            }

            canvas.Canvas.DrawString(Text, TextFont.InnerGetRealFont(canvas.Scale),
                new SolidBrush(TextColor), CalculateDrawPosition(size, pointLocation, pointSize, canvas.Scale));


            // end graphics container.
            canvas.Canvas.EndContainer(container);
            // Handles are drawn after the container has ended, so they use the unrotated frame
            // position and size.
            GetHitTester().DrawHandles(canvas, canvas.Scale, pointLocation, pointSize, IsSelected);
            SetChangeTracking(true);
        }
        internal override void OnWrappedChanged()
        {
            #region properties

            // The guard skips the reload when TextFont has been assigned null.
            if (TextFont != null)
                TextFont.InitializeICFont((GetWrappedObject() as CyraNia.Imaging.Annotations.Objects.ICStampAnnotation).TextFont);
            #endregion
        }
        #endregion
        #region private methods

        /// <summary>
        /// Makes the frame a square with the larger measured side, truncated to an integer: 120.7
        /// by 30.2 gives a 120x120 frame.
        /// </summary>
        private void CalculateTextOuterFrameSize(double width, double height, double znum)
        {
            double tmp = width >= height ? width : height;
            SetSize(new Size((int)tmp, (int)tmp));
        }

        private PointF CalculateTextCenter(Point startLocation, Size size)
        {
            // The halving is integer division before the conversion to float: a width of 61 gives
            // an offset of 30, not 30.5.
            float cx = startLocation.X + size.Width / 2;
            float cy = startLocation.Y + size.Height / 2;
            return new PointF(cx, cy);
        }

        /// <summary>
        /// Centres the scaled text in the frame. With text 80x20, scale 1.5 and a 180x180 frame at
        /// (10,10), the effective width is 120 and the side margin 30, giving (40, 85).
        /// </summary>
        private PointF CalculateDrawPosition(SizeF innerSize, Point startLocation, Size size, double znum)
        {
            float effectivedisplaywidth = (float)(innerSize.Width * znum);
            float adjestwidth = (size.Width - effectivedisplaywidth) / 2;
            float X = (float)(startLocation.X + adjestwidth);
            float Y = (float)(startLocation.Y + (size.Height / 2 - innerSize.Height * znum / 2));
            return new PointF(X, Y);
        }

        /// <summary>
        /// Keeps the combined angle in range: 270+90=360 gives 0, 300+100=400 gives 40, and
        /// 350+5=355 is returned unchanged.
        /// </summary>
        private float CalculateTextRotation(double angle, double pageAngle)
        {
            double all = angle + pageAngle;
            if (all == 360)
                return 0;
            if (all <= 359)
            {
                return (float)all;
            }
            else
            {
                return (float)(all - 360);
            }
        }
        #endregion
        #endregion
    }
}
