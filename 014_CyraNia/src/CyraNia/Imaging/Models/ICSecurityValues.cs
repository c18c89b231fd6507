/*
 * Groups a calling identifier, a license string, a debugger-attached flag and a version string
 * into one serializable contract.
 */
namespace CyraNia.Imaging.Models
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;

    [DataContract(Name = "ICSecurityValues", Namespace = "urn:ic.cyrania.net")]
    public class ICSecurityValues
    {
        [DataMember]
        public string CallingIdentifier
        {
            get;
            set;
        }

        [DataMember] 
        public string DigitalLicense 
        {
            get; 
            set; 
        }

        /// <summary>
        /// Holds only the value the sender put in; this class does not detect a debugger itself.
        /// </summary>
        [DataMember] 
        public bool IsDebuggerAttached 
        { 
            get; 
            set; 
        }

        [DataMember] 
        public string Version 
        { 
            get; 
            set; 
        }
    }
}
