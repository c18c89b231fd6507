/*
 * Serializable contract pairing a script name with its source text, both held as strings under the
 * shared contract namespace.
 */
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    [DataContract(
        Name = "ICSourceValues",
        Namespace = "urn:ic.cyrania.net"
     )]
    public class ICSourceValues
    {
        [DataMember]
        public string ScriptName { get; set; }
        [DataMember]
        public string ScriptSource { get; set; }
    }
}
