/*
 * Exposes an image annotation's embedded picture and transparency flag as typed properties, each
 * reading and writing a named entry in the attribute store inherited from the base annotation
 * class. The raw bytes and the bitmap are kept under separate keys, and setting one does not
 * change the other.
 */
using System;
using System.Resources;
using System.ComponentModel;
using CyraNia.Environment;

namespace CyraNia.Core.Imaging
{
	/// <summary>
	/// The ICEmbeddedImageAnnotation class.
	/// Represents an embedded image annotation.
	/// </summary>
	public class ICEmbeddedImageAnnotation : ICImageAnnotation
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ICEmbeddedImageAnnotation()
		{
		}

        #region Public properties

        [Description("Gets or sets the annotation embedded image byte array.")]
        [Category("ICEmbeddedImageAnnotation")]
        internal byte[] EmbeddedImage
        {
            // The cast passes a null entry through as null, but a stored value of any other type
            // throws InvalidCastException.
            get { return (byte[])base.GetAttribute("MSSerializedImage"); }
            set { base.SetAttribute("MSSerializedImage", value); }
        }

        [Category("ICEmbeddedImageAnnotation")]
        [Description("Gets or sets the annotation embedded image bitmap.")]
        public System.Drawing.Bitmap EmbeddedBitmap
        {
            get { return (System.Drawing.Bitmap)base.GetAttribute("MSBitmap"); }
            set { base.SetAttribute("MSBitmap", value); }
        }

        [Category("ICEmbeddedImageAnnotation")]
        [Description("Get or sets the image annotation is transparent.")]
        public bool IsTransparent
        {
            get { return Convert.ToBoolean(base.GetAttribute("IsTransparent")); }
            set { base.SetAttribute("IsTransparent", value); }
        }

        #endregion
	}
}
