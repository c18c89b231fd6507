/*
 * Carries a message text and three flags (IsComp, Status, Error) as a data contract for the
 * DataContractSerializer.
 */
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// The serialized form is identified by this contract name and namespace, not the class name,
    /// so changing either breaks exchange with existing data.
    /// </summary>
    [DataContract(Name = "CMessageData", Namespace = "urn:ic.cyrania.net")]
    public class ICCMessageData
    {
        string _message;
        /// <summary>
        /// Only the properties carry DataMember, so the serializer reads and writes through the
        /// accessors.
        /// </summary>
        [DataMember]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        bool _isComp;
        [DataMember]
        public bool IsComp
        {
            get { return _isComp; }
            set { _isComp = value; }
        }
        bool _status;
        [DataMember]
        public bool Status
        {
            get { return _status; }
            set { _status = value; }
        }
        bool _error;
        [DataMember]
        public bool Error
        {
            get { return _error; }
            set { _error = value; }
        }
    }
}
