/*
 * Carries a file's name, full name and extension as a data contract; all three properties are
 * DataMembers, so all three are serialized under the urn:ic.cyrania.net namespace.
 */
namespace CyraNia.Imaging.Models
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;

    [DataContract(Name = "ICFolderFile", Namespace = "urn:ic.cyrania.net")]
    public class ICFolderFile
    {
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string FullName
        {
            get;
            set;
        }

        [DataMember]
        public string Extension
        {
            get;
            set;
        }
    }
}
