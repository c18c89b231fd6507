/*
 * Describes one image file as a WCF data contract: its full path, directory, name, extension, size
 * and format. Each of the six properties reads and writes a private field directly.
 */
using CyraNia.Shared.Common;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Contracts
{
    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICImageFileProperties")]
    public class ICImageFileProperties
    {
        #region Members

        /// <summary>
        /// The path and its parts are stored independently. No code here derives the directory,
        /// name or extension from ImageFilePath, so callers must keep them consistent.
        /// </summary>
        string _ImageFilePath;
        string _ImageFileDirectory;
        string _ImageFileName;
        string _ImageFileExtension;
        /// <summary>
        /// A long lets sizes above int.MaxValue, about 2 GB, round-trip without overflow. The
        /// setter accepts any value, including negatives.
        /// </summary>
        long _ImageFileSize;
        ICImageFormat _ImageFileFormat;

        #endregion

        #region Public Properties

        [DataMember]
        public string ImageFilePath
        {
            get { return _ImageFilePath; }
            set { _ImageFilePath = value; }
        }

        [DataMember]
        public string ImageFileDirectory
        {
            get { return _ImageFileDirectory; }
            set { _ImageFileDirectory = value; }
        }

        [DataMember]
        public string ImageFileName
        {
            get { return _ImageFileName; }
            set { _ImageFileName = value; }
        }
     
        [DataMember]
        public string ImageFileExtension
        {
            get { return _ImageFileExtension; }
            set { _ImageFileExtension = value; }
        }

        [DataMember]
        public long ImageFileSize
        {
            get { return _ImageFileSize; }
            set { _ImageFileSize = value; }
        }

        [DataMember]
        public ICImageFormat ImageFileFormat
        {
            get { return _ImageFileFormat; }
            set { _ImageFileFormat = value; }
        }

        #endregion
    }
}
