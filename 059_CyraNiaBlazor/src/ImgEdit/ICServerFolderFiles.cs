/*
 * Serializable file entry made of three independent strings: name, full name and extension.
 * Nothing derives or checks one against another, so the code filling it must keep them consistent.
 */
using System.Runtime.Serialization;
using CyraNia.Blazor.Common;
using CyraNia.Blazor.Models;

namespace CyraNia.Blazor.ImgEdit
{
    [DataContract]
    public class ICServerFolderFiles
    {
        string name;
        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        string fullName;
        [DataMember]
        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }
        string extension;
        [DataMember]
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }
    }
}
