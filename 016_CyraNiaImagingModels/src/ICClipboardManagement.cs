/*
 * Carries a paste-image string and integer X and Y values as a data contract, so they serialize
 * under a fixed name and namespace.
 */
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    [DataContract(Name = "ICClipboardManagement", Namespace = "urn:ic.cyrania.net")]
    public class ICClipboardManagement
    {
        [DataMember]
        public string PasteImage { get; set; }

        [DataMember]
        public int X { get; set; }

        [DataMember]
        public int Y { get; set; }
    }
}
