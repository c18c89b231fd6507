/*
 * Serializable contract holding a start color and an end color as strings plus an integer
 * tolerance; only the [DataMember] properties are serialized.
 */
using System.Runtime.Serialization;


namespace CyraNia.Imaging.Models
{
    [DataContract(
         Name = "ICColorManager",
         Namespace = "urn:ic.cyrania.net"
    )]
    public class ICColorManager
    {
        [DataMember]
        public string StartColor { get; set; }
        [DataMember]
        public string EndColor { get; set; }
        [DataMember]
        public int Tolerance { get; set; }
    }
}
