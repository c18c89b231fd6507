/*
 * Defines two serializable data contracts in the urn:ic.cyrania.net namespace: one pairs pasted
 * image bytes with an X/Y position, and the other describes a file by name, full name and
 * extension. Both are plain property bags with no validation or derived values.
 */
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Resources;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security;

namespace CyraNia.Imaging.Contracts
{
    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICClipboardManagement")]
    public class ICClipboardManagement
    {
        private byte[] _PasteImage;
        /// <summary>
        /// X and Y default to 0 when omitted, and no bounds are enforced.
        /// </summary>
        private int _X;
        private int _Y;
        [DataMember]
        public byte[] PasteImage
        {
            get
            {
                return _PasteImage;
            }
            set
            {
                _PasteImage = value;
            }
        }
        [DataMember]
        public int X
        {
            get
            {
                return _X;
            }
            set
            {
                _X = value;
            }
        }
        [DataMember]
        public int Y
        {
            get
            {
                return _Y;
            }
            set
            {
                _Y = value;
            }
        }
    }
    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICFolderFile")]
    public class ICFolderFile
    {
        private string _Name;
        private string _Fullname;
        /// <summary>
        /// Extension is stored apart from Name and FullName; nothing here keeps the three
        /// consistent.
        /// </summary>
        private string _Extension;
        [DataMember]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        /// <summary>
        /// The wire member is named FullName after the property, although the backing field is
        /// spelled _Fullname; renaming the property changes the serialized name.
        /// </summary>
        [DataMember]
        public string FullName
        {
            get
            {
                return _Fullname;
            }
            set
            {
                _Fullname = value;
            }
        }
        [DataMember]
        public string Extension
        {
            get
            {
                return _Extension;
            }
            set
            {
                _Extension = value;
            }
        }
    }
}
