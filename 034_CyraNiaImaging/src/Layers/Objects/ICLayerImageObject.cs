/*
 * Layer object that carries a picture as raw encoded bytes and tags itself as EmbeddedImageLayer.
 * GetImage decodes those bytes into a System.Drawing image.
 */
namespace CyraNia.Imaging.Layers.Objects
{
    using System.Runtime.Serialization;

    [DataContract(IsReference= true)]
    public class ICLayerImageObject : ICLayer
    {
        private byte[] m_EmbeddedImage =  new byte[0];

        public ICLayerImageObject() 
        { 
            LayerObjectType = LayerType.EmbeddedImageLayer; 
        }

        [DataMember]
        public byte[] EmbeddedImage
        {
            get { return this.m_EmbeddedImage; }
            set { this.m_EmbeddedImage = value; }
        }

        /// <summary>
        /// The picture held in EmbeddedImage; null when no bytes are held.
        /// </summary>
        public override System.Drawing.Image GetImage()
        {
            if (this.EmbeddedImage == null || this.EmbeddedImage.Length == 0)
                return null;

            // The stream is not disposed, because GDI+ keeps reading from the source stream for as
            // long as the image is in use.
            return System.Drawing.Image.FromStream(new System.IO.MemoryStream(this.EmbeddedImage));
        }
    }
}
