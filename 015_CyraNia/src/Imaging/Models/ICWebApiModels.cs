/*
 * Declares the data contracts exchanged with the imaging Web API. The DataContract attributes mark
 * them for WCF-style serialization. Each class is a plain bag of auto-properties with no logic or
 * validation. Only members marked [DataMember] are written or read. Objects built by
 * DataContractSerializer skip constructors, so any member absent from the payload keeps its
 * default: null for strings and lists, 0 for ints, false for bools.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CyraNia.Shared.ImgEdit;
namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// The wire name and namespace come from Name and Namespace, not from the class name. Renaming
    /// the class keeps the payload the same, but editing either attribute value breaks clients that
    /// still send the old element names.
    /// </summary>
    [DataContract(Name = "ICImagePrintValues", Namespace = "urn:ic.cyrania.net")]
    public class ICImagePrintValues
    {
        [DataMember]
        public bool PrintWithAnnotations 
        { 
            get;
            set;
        }
        [DataMember]
        public ICImagePrintOptions ImagePrintFitOptions 
        { 
            get;
            set;
        }
        [DataMember]
        public ICImagePrintPageOptions ImagePrintPageOptions
        {
            get;
            set;
        }
        /// <summary>
        /// Both PrintPage and PrintPageRange are carried. Nothing here decides which one applies,
        /// so a missing range arrives as null and a missing page arrives as 0.
        /// </summary>
        [DataMember]
        public int PrintPage
        {
            get;
            set;
        }
        [DataMember]
        public List<int> PrintPageRange
        {
            get;
            set;
        }
    }
    [DataContract(Name = "ICTileData", Namespace = "urn:ic.cyrania.net")]
    public class ICTileData
    {
        [DataMember]
        public string ID
        {
            get;
            set;
        }
        [DataMember]
        public string Source
        {
            get;
            set;
        }
    }
    [DataContract(Name = "ICColorManager", Namespace = "urn:ic.cyrania.net")]
    public class ICColorManager
    {
        [DataMember]
        public string StartColor
        {
            get;
            set;
        }
        [DataMember]
        public string EndColor
        {
            get;
            set;
        }
        /// <summary>
        /// Tolerance accepts any int, including negatives. No range is enforced in this class.
        /// </summary>
        [DataMember]
        public int Tolerance
        {
            get;
            set;
        }
    }
    [DataContract(Name = "ICChunkItem", Namespace = "urn:ic.cyrania.net")]
    public class ICChunkItem
    {
        [DataMember]
        public string ID
        {
            get;
            set;
        }
        [DataMember]
        public int Offset
        {
            get;
            set;
        }
        [DataMember]
        public int State
        {
            get;
            set;
        }
        [DataMember]
        public int Length
        {
            get;
            set;
        }
        [DataMember]
        public string Value
        {
            get;
            set;
        }
        [DataMember]
        public bool IsBinary
        {
            get;
            set;
        }
        /// <summary>
        /// Nothing ties Offset + Length to TotalLength, or Length to Value's length. Whatever
        /// consumes a chunk has to check that these agree.
        /// </summary>
        [DataMember]
        public int TotalLength
        {
            get;
            set;
        }
    }
    [DataContract(Name = "ICSourceValues", Namespace = "urn:ic.cyrania.net")]
    public class ICSourceValues
    {
        [DataMember]
        public string ScriptName
        {
            get;
            set;
        }
        [DataMember]
        public string ScriptSource
        {
            get;
            set;
        }
    }
}
