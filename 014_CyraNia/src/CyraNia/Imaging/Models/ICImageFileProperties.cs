/*
 * Carries metadata about one image file (its path, directory, name, extension, size and format) as
 * a data contract for serialization; the properties are set independently, so nothing here keeps
 * the path parts consistent with one another.
 */
using CyraNia.Shared.Common;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// The fixed contract name and namespace set the serialized identity, so renaming the class
    /// leaves the wire format unchanged.
    /// </summary>
    [DataContract(Name = "ICImageFileProperties", Namespace = "urn:ic.cyrania.net")]
    public class ICImageFileProperties 
    {
        [DataMember]
        public string ImageFilePath
        {
            get;
            set;
        }

        [DataMember]
        public string ImageFileDirectory
        {
            get;
            set;
        }

        [DataMember]
        public string ImageFileName
        {
            get;
            set;
        }

        [DataMember]
        public string ImageFileExtension
        {
            get;
            set;
        }

        [DataMember]
        public long ImageFileSize
        {
            get;
            set;
        }

        [DataMember]
        public ICImageFormat ImageFileFormat
        {
            get;
            set;
        }
    }
}
