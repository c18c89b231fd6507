/*
 * Declares a data contract of three strings, Extension, FullName and Name, which
 * DataContractSerializer writes as XML elements under the urn:ic.cyrania.net namespace. The
 * properties only store and return their values, so nothing checks that the three strings agree
 * with one another.
 */
#pragma warning disable 1591

namespace CyraNia.Imaging.Contracts {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// The fixed contract Name keeps the wire name stable if the class is renamed, but each element
    /// name still comes from its property name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:ic.cyrania.net", Name="ICFolderFile")]
    public class ICFolderFile {
        
        private string ExtensionField;
        
        private string FullNameField;
        
        private string NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Extension {
            get {
                return this.ExtensionField;
            }
            set {
                this.ExtensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get {
                return this.FullNameField;
            }
            set {
                this.FullNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
}

#pragma warning restore 1591
