/*
 * Serializable print settings: an annotation flag, fit and page options, a single page number and
 * a list of page numbers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CyraNia.Shared.ImgEdit;

using System.Collections.Generic;

namespace CyraNia.Imaging.Models
{
    [DataContract(
           Name = "ICImagePrintValues",
           Namespace = "urn:ic.cyrania.net"
    )]
    public class ICImagePrintValues
    {
        /// <summary>
        /// The true default applies when the object is built with new; DataContractSerializer skips
        /// constructors, so the value is false when the member is missing.
        /// </summary>
        [DataMember]
        public bool PrintWithAnnotations { get; set; } = true;
        [DataMember]
        public CyraNia.Shared.ImgEdit.ICImagePrintOptions ImagePrintFitOptions { get; set; }
        [DataMember]
        public ICImagePrintPageOptions ImagePrintPageOptions { get; set; }
        [DataMember]
        public int PrintPage { get; set; }
        [DataMember]
        public List<int> PrintPageRange { get; set; }

    }
}
