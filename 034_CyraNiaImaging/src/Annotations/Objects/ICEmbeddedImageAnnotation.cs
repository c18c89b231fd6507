/*
 * Holds a picture as raw bytes inside an image annotation, with a Base64 view of the same bytes
 * and a way to turn them into a System.Drawing.Image. Only EmbeddedImage and IsTransparent are
 * data members, and the Base64 property reads and writes through EmbeddedImage.
 */
using System;
using System.Windows;

using CyraNia.Shared.ImgAnnotations;

namespace CyraNia.Imaging.Annotations.Objects
{
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class ICEmbeddedImageAnnotation : ICImageAnnotation
    {
        private byte[] m_EmbeddedImage = new byte[0];
        private byte[] m_CacheEmbeddedImage = new byte[0];
        private bool m_IsTransparent = false;

        public ICEmbeddedImageAnnotation()
            : base()
        {
            this.AnnotationObjectType = AnnotationType.EmbeddedImageAnnotation;
        }

        [System.Runtime.Serialization.DataMember()]
        public byte[] EmbeddedImage
        {
            get
            {
                return this.m_EmbeddedImage;
            }
            set
            {
                this.m_EmbeddedImage = value;
            }
        }
        
        /// <summary>
        /// Not a data member. The getter gives null for a null array and for arrays shorter than
        /// two bytes, so a one-byte array yields null and a two-byte array yields four Base64
        /// characters.
        /// </summary>
        public string EmbeddedImageBase64 
        {
            get
            {
                try
                {
                    if (this.EmbeddedImage != null && this.EmbeddedImage.Length > 1)
                        return System.Convert.ToBase64String(this.EmbeddedImage);

                    return null;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    // A null or malformed string throws here, and the catch returns with
                    // EmbeddedImage left as it was.
                    this.EmbeddedImage = System.Convert.FromBase64String(value);
                }
                catch
                {
                    return;
                }
            }
        }
        /// <summary>
        /// The picture held in EmbeddedImage; null when no bytes are held.
        /// </summary>
        public override System.Drawing.Image GetImage()
        {
            if (this.EmbeddedImage == null || this.EmbeddedImage.Length == 0)
                return null;

            // The MemoryStream is not disposed, because System.Drawing.Image needs its source
            // stream for as long as the image is used.
            return System.Drawing.Image.FromStream(new System.IO.MemoryStream(this.EmbeddedImage));
        }

        [System.Runtime.Serialization.DataMember()]
        public bool IsTransparent
        {
            get
            {
                return this.m_IsTransparent;
            }
            set
            {
                this.m_IsTransparent = value;
            }
        }
    }
}
