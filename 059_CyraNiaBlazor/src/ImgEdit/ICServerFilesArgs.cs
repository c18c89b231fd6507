/*
 * Serializable event payload carrying a list of ICServerFolderFiles entries; the list is null
 * until a caller assigns it.
 */
using System.Runtime.Serialization;

namespace CyraNia.Blazor.ImgEdit
{
    [DataContract]
    public class ICServerFilesArgs : EventArgs
    {
        List<ICServerFolderFiles> serverFiles;
        [DataMember]
        public List<ICServerFolderFiles> ServerFiles
        {
            get { return serverFiles; }
            set { serverFiles = value; }
        }
    }
}
