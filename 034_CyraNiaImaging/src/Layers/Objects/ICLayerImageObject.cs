namespace CyraNia.Imaging.Layers.Objects
{
    using System.Runtime.Serialization;

    [DataContract(IsReference= true)]
    public class ICLayerImageObject : ICLayer
    {
        /// <summary>
        /// Starts as an empty array, not null, although the setter accepts null.
        /// </summary>
        private byte[] m_EmbeddedImage =  new byte[0];

        /// <summary>
        /// The type tag is fixed here; deserialization skips constructors, so after a round trip it
        /// holds the serialized LayerObjectType.
        /// </summary>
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
    }
}
