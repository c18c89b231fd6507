/*
 * Declares a serializable record describing one image file: the path, directory, name and
 * extension as separate strings, the size as a long and a format value. The setters do no parsing,
 * so ImageFilePath is not split into the other three strings here. Nothing keeps the strings
 * consistent with each other or with ImageFileFormat.
 */
#pragma warning disable 1591

namespace CyraNia.Imaging.Contracts {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Element names follow the property names, so renaming ImageFilePath or any sibling property
    /// changes the XML that both ends expect.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:ic.cyrania.net", Name="ICImageFileProperties")]
    public class ICImageFileProperties {
        
        private string ImageFilePathField;
        
        private string ImageFileDirectoryField;
        
        private string ImageFileNameField;
        
        private string ImageFileExtensionField;
        
        /// <summary>
        /// A long holds sizes above int.MaxValue of 2,147,483,647 bytes; for example, a file of
        /// 3,000,000,000 bytes fits here but would overflow an int.
        /// </summary>
        private long ImageFileSizeField;
        
        /// <summary>
        /// ImageFileFormat is an enum sent by member name, and it holds the enum's zero value until
        /// set.
        /// </summary>
        private CyraNia.Shared.Common.ICImageFormat ImageFileFormatField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImageFilePath {
            get {
                return this.ImageFilePathField;
            }
            set {
                this.ImageFilePathField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImageFileDirectory {
            get {
                return this.ImageFileDirectoryField;
            }
            set {
                this.ImageFileDirectoryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImageFileName {
            get {
                return this.ImageFileNameField;
            }
            set {
                this.ImageFileNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ImageFileExtension {
            get {
                return this.ImageFileExtensionField;
            }
            set {
                this.ImageFileExtensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ImageFileSize {
            get {
                return this.ImageFileSizeField;
            }
            set {
                this.ImageFileSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Shared.Common.ICImageFormat ImageFileFormat {
            get {
                return this.ImageFileFormatField;
            }
            set {
                this.ImageFileFormatField = value;
            }
        }
    }
}

#pragma warning restore 1591
