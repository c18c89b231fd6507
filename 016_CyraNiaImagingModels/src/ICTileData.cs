/*
 * Serializable contract for one tile, holding only a string ID and a string Source.
 */
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    [DataContract(
            Name = "ICTileData",
            Namespace = "urn:ic.cyrania.net"
     )]
    public class ICTileData
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Source { get; set; }
    }
}
