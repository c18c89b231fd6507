using CyraNia.Shared.Common;
using CyraNia.Shared.ImgEdit;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// This class describes an ICImageManagement object returned by the ICImaging service containing the values requested by 
    /// a point and click image management operation.
    /// </summary>
    [DataContract(Name = "ICImageManagement", Namespace = "urn:ic.cyrania.example")]
    public class ICImageManagement
    {
        /// <summary>
        /// All fields start at zero, which is also what a deserialized instance holds when a member
        /// is missing from the message, so both paths agree.
        /// </summary>
        private int startPage = 0;
        private int endPage = 0;
        private int beginPosition = 0;
        private int sourcePage = 0;
        private int targetPage = 0;
        private int page = 0;

        /// <summary>
        /// Starting page number or the start number for select range.
        /// </summary>
        [DataMember]
        public int StartPage
        {
            // Without an explicit Name, each member travels under its property name, so renaming a
            // property changes the wire contract.
            get { return startPage; }
            set { startPage = value; }
        }

        /// <summary>
        /// Ending page number or the end number for select range.
        /// </summary>
        [DataMember]
        public int EndPage
        {
            // Nothing here keeps EndPage at or above StartPage or checks either against the page
            // count.
            get { return endPage; }
            set { endPage = value; }
        }

        /// <summary>
        /// Begin position in the ICPageCollection for paste operation.
        /// </summary>
        [DataMember]
        public int BeginPosition
        {
            get { return beginPosition; }
            set { beginPosition = value; }
        }

        /// <summary>
        /// Source page number for move operation.
        /// </summary>
        [DataMember]
        public int SourcePage
        {
            get { return sourcePage; }
            set { sourcePage = value; }
        }

        /// <summary>
        /// Target position for move operation.
        /// </summary>
        [DataMember]
        public int TargetPage
        {
            get { return targetPage; }
            set { targetPage = value; }
        }

        /// <summary>
        /// Position of the page for available operations.
        /// </summary>
        [DataMember]
        public int Page
        {
            get { return page; }
            set { page = value; }
        }
    }
}
