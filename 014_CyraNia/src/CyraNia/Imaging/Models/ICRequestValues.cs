/*
 * Bundles request parameters into one data contract: a size, three double colour channels, one
 * slot for each of several numeric types, three Apply flags and a hex string. Every property is a
 * DataMember, so any property the sender omits keeps its type's default after deserialization:
 * zero, false or null.
 */
namespace CyraNia.Imaging.Models
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;

    [DataContract(Name = "ICRequestValues", Namespace = "urn:ic.cyrania.net")]
    public class ICRequestValues
    {
        [DataMember]
        public int Width 
        { 
            get;
            set; 
        }

        [DataMember]
        public int Height 
        { 
            get;
            set;
        }

        /// <summary>
        /// The channels are doubles, so nothing here limits them to a byte range.
        /// </summary>
        [DataMember] 
        public double Red
        {
            get;
            set; 
        }

        [DataMember] 
        public double Green
        {
            get;
            set; 
        }

        [DataMember] 
        public double Blue
        {
            get;
            set; 
        }

        [DataMember] 
        public float FloatValue
        {
            get;
            set; 
        }

        [DataMember] 
        public int Int32Value
        {
            get;
            set; 
        }

        /// <summary>
        /// Nothing ties these two together or checks that MinInt32Value is not above MaxInt32Value.
        /// </summary>
        [DataMember] 
        public int MinInt32Value
        {
            get;
            set; 
        }

        [DataMember] 
        public int MaxInt32Value
        {
            get;
            set; 
        }

        /// <summary>
        /// With no Name on the DataMember, the property name is serialized as written, so callers
        /// must match this lowercase name exactly.
        /// </summary>
        [DataMember] 
        public sbyte sbyteValue
        {
            get; 
            set; 
        }

        [DataMember] 
        public short shortValue
        {
            get;
            set;
        }

        [DataMember] 
        public double DoubleValue
        {
            get;
            set;
        }

        [DataMember] 
        public byte ByteValue 
        { 
            get; 
            set;
        }

        [DataMember] 
        public bool BooleanValue
        {
            get;
            set; 
        }

        /// <summary>
        /// These flags are separate from Red, Green and Blue; setting a channel value does not set
        /// its flag.
        /// </summary>
        [DataMember] 
        public bool ApplyRed
        {
            get;
            set; 
        }

        [DataMember] 
        public bool ApplyGreen
        {
            get; 
            set; 
        }

        [DataMember] 
        public bool ApplyBlue
        {
            get;
            set; 
        }

        [DataMember]
        public string HexValue
        {
            get; 
            set; 
        }
    }
}
