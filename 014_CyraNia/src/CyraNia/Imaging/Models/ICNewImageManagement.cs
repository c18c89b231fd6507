/*
 * Holds five settings passed together as one data contract: an integer template, a DPI size, a
 * pixel width and height, and a background colour kept as a string. Nothing here checks them, so
 * zero or negative sizes pass through unchanged.
 */
namespace CyraNia.Imaging.Models
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;

    [DataContract(Name = "ICNewImageManagement", Namespace = "urn:ic.cyrania.net")]
    public class ICNewImageManagement
    {
        [DataMember]
        public int ImageTemplate
        {
            get;
            set;
        }

        [DataMember]
        public int DPISize
        {
            get;
            set;
        }

        [DataMember]
        public int PixelWidth
        {
            get;
            set;
        }

        [DataMember]
        public int PixelHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as text, so no colour format is enforced here.
        /// </summary>
        [DataMember]
        public string BackColor
        {
            get;
            set;
        }
    }
}
