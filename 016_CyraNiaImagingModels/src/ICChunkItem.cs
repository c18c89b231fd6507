/*
 * Serializable contract for one chunk: ID, offset, length, total length, state code, and a string
 * value with a binary flag.
 */
using System.Runtime.Serialization;


namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// The fixed Name and Namespace keep the serialized name stable even if the class is renamed.
    /// </summary>
    [DataContract(
           Name = "ICChunkItem",
           Namespace = "urn:ic.cyrania.net"
    )]
    public class ICChunkItem
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public int Offset { get; set; }
        [DataMember]
        public int State { get; set; }
        [DataMember]
        public int Length { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public bool IsBinary { get; set; }
        [DataMember]
        public int TotalLength { get; set; }
    }
}
