/*
 * Stores an image as encoded bytes in the wrapped object's "EmbeddedImage" property.
 * EmbeddedBitmap decodes those bytes on every get and re-encodes a bitmap on set. Render decodes
 * the bytes again and draws them, rotated about the annotation's canvas point when a rotation is
 * set. When auto-size is on, Render also resizes the annotation to match the image.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using CyraNia.Resources;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    public class ICEmbeddedImageAnnotation : ICImageAnnotation
    {
        /// <summary>
        /// Creates the annotation on a new stored EmbeddedImage annotation, as ICTextAnnotation does.
        /// </summary>
        public ICEmbeddedImageAnnotation()
        {
            SetWrappedObject(new CyraNia.Imaging.Annotations.Objects.ICEmbeddedImageAnnotation());
            SetAnnotationObjectType(AnnotationType.EmbeddedImageAnnotation);
        }

        /// <summary>
        /// The result can be null; Render checks for that before drawing.
        /// </summary>
        internal byte[] ReadImageBytes()
        {
            return (byte[])AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "EmbeddedImage");
        }

        internal void SetEmbeddedImage(byte[] EmbeddedImage)
        {
            // Equals on byte[] compares references. Writing a new array with identical contents
            // therefore still calls SetDirty.
            if (GetChangeTracking() && !object.Equals(AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "EmbeddedImage"), EmbeddedImage))
                SetDirty(true);

            AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "EmbeddedImage", EmbeddedImage);
        }
        #region s_method

        /// <summary>
        /// Gets or sets the annotation embedded image bitmap.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the annotation embedded image bitmap.")]
        [System.ComponentModel.Category("ICEmbeddedImageAnnotation")]
        public System.Drawing.Bitmap EmbeddedBitmap
        {
            get
            {
                // A null byte array or undecodable data makes this getter return null. Each get
                // builds a new Bitmap that the caller owns.
                try
                {
                    // The stream is left open: GDI+ reads from it for as long as the bitmap lives.
                    return new Bitmap(new MemoryStream(ReadImageBytes()));
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                // The bitmap is encoded in its own RawFormat. A null value or a failed save is
                // swallowed and leaves the stored bytes unchanged.
                try
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        value.Save(ms, value.RawFormat);
                        byte[] Data = ms.ToArray();
                        ms.Dispose();

                        SetEmbeddedImage(Data);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion
        #region o_method

        /// <summary>
        /// Returns the stored encoded bytes as they are, without decoding them.
        /// </summary>
        internal override byte[] GetPayload()
        {
            return ReadImageBytes();
        }

        internal override void Render(ImgEdit.ImgEditCanvas ct)
        {
            if (!IsVisible)
                return;

            System.Drawing.Point pt = GetCanvasPoint(ct, ct.Scale);
            System.Drawing.Size sz = GetScaledSize(ct.Scale);

            // With no stored bytes nothing is drawn, and handles and change tracking are skipped
            // as well.
            if (ReadImageBytes() != null)
            {
                System.Drawing.Drawing2D.GraphicsContainer backedUpState = ct.Canvas.BeginContainer();
                System.Drawing.Drawing2D.Matrix saveMatrix = ct.Canvas.Transform;

                // The rotation is appended about pt to the current transform. A rotation of zero
                // leaves the transform untouched.
                if (GetRotation() != 0.0)
                {
                    saveMatrix.RotateAt((float)GetRotation(), new PointF(pt.X, pt.Y), MatrixOrder.Append);
                    ct.Canvas.Transform = saveMatrix;
                }

                // The stream is left open: GDI+ reads from it for as long as Img lives.
                Image Img = Image.FromStream(new MemoryStream(ReadImageBytes()));

                // Sets the size to the image's pixel size divided by the scale. For example, a 400
                // px wide image at scale 2 gives Width 200. sz was computed before this step, so
                // the new size applies from the next render.
                if (GetAutoSize())
                {
                    double Nw = Img.Width / ct.Scale;
                    double Nh = Img.Height / ct.Scale;

                    Width = Nw;
                    Height = Nh;
                }

                Rectangle FinalRect = GetRotatedRectangle(pt, sz);
                ct.Canvas.DrawImage(Img, FinalRect.X, FinalRect.Y, FinalRect.Width, FinalRect.Height);
                Img.Dispose();
                // Ending the container restores the transform that was in place before the
                // rotation.
                ct.Canvas.EndContainer(backedUpState);

                GetHitTester().DrawHandles(ct, ct.Scale, pt, sz, IsSelected);
                SetChangeTracking(true);
            }
        }

        internal override void OnWrappedChanged()
        {

        }

        /// <summary>
        /// Casting to int truncates the rotation, so 90.5 is handled as 90. Only 90, 180 and 270
        /// change the rectangle; any other angle keeps pt and sz. For example, at 90 degrees pt
        /// (100,200) and sz (40,30) give the rectangle (100,160,30,40).
        /// </summary>
        System.Drawing.Rectangle GetRotatedRectangle(System.Drawing.Point pt, System.Drawing.Size sz)
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle();
            rect.Location = pt;
            rect.Size = sz;
            switch ((int)GetRotation())
            {
                case 90:

                    rect.Width = sz.Height;
                    rect.Height = sz.Width;
                    rect.X = pt.X;
                    rect.Y = pt.Y - sz.Width;
                    break;
                case 180:

                    // At 180 degrees the size is kept and the rectangle moves up and left by its
                    // full width and height.
                    rect.X = pt.X - sz.Width;
                    rect.Y = pt.Y - sz.Height;
                    break;
                case 270:

                    rect.Width = sz.Height;
                    rect.Height = sz.Width;
                    rect.X = pt.X - sz.Height;
                    rect.Y = pt.Y;
                    break;
            }
            return rect;
        }
        #endregion
    }
}
