/*
 * Holds a message text and three boolean flags as a data contract, serialized with the data
 * contract serializer.
 */
using System.Runtime.Serialization;

#pragma warning disable 1591

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// The serialized name is CMessageData, not the class name, so renaming the class leaves
    /// payloads unchanged but editing Name or Namespace does not.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name="CMessageData", Namespace="urn:ic.cyrania.net")]
    public class ICCMessageData
    {
        [DataMember]
        public string Message { get { return message; } set { message = value; } }
        [DataMember]
        public bool IsComp { get { return isComp; } set { isComp = value; } }
        [DataMember]
        public bool Status { get { return status; } set { status = value; } }
        [DataMember]
        public bool Error { get { return error; } set { error = value; } }

        public ICCMessageData() { }
        /// <summary>
        /// The properties marked DataMember are serialized, not these backing fields.
        /// </summary>
        private string message;
        private bool isComp;
        private bool status;
        private bool error;
    }
}
#pragma warning restore 1591
