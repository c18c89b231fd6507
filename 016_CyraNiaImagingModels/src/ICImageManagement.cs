using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// Page positions for moving, copying and deleting pages within or between image files. Each
    /// operation reads only the members it needs; the others keep their default of zero, so zero
    /// cannot signal an unset value. Whether indices count from zero or one is not fixed here and
    /// must match the handler.
    /// </summary>
    [DataContract(Name = "ICImageManagement", Namespace = "urn:ic.cyrania.net")]
    public class ICImageManagement
    {
        /// <summary>
        /// First page of the source image
        /// </summary>
        [DataMember]
        public int StartPage { get; set; }

		/// <summary>
		/// Last page of the source image
		/// </summary>
        [DataMember]
        public int EndPage { get; set; }

        /// <summary>
        /// Image position to paste image
        /// </summary>
        [DataMember]
        public int BeginPosition { get; set; }

        /// <summary>
        /// Source page number in the source image file
        /// </summary>
        [DataMember]
        public int SourcePage { get; set; }

        /// <summary>
        /// Destination page number in the destination image file
        /// </summary>
        [DataMember]
        public int TargetPage { get; set; }

        /// <summary>
        /// For delete page index selected
        /// </summary>
        [DataMember]
        public int Page { get; set; }
    }
}
