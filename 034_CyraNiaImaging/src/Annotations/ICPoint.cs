using System.Runtime.Serialization;

namespace CyraNia.Imaging.Annotations
{
    /// <summary>
    /// Represents the 2 dimensional Point( X-cordinate and Y-cordinate).
    /// This class can be used when you want to easily 
    /// serialize or de-serialize the point object and to 
    /// share it across different platforms. 
    /// </summary>
    [DataContract]
    public class ICPoint
    {
        /// <summary>
        /// On deserialization, a coordinate missing from the JSON stays at 0.
        /// </summary>
        double x;
        double y;

        /// <summary>
        /// Gets or sets the point X-coordinates.
        /// </summary>
        [DataMember]
        public double X { get { return x; } set { x = value; } }

        /// <summary>
        /// Gets or sets the point Y-coordinates.
        /// </summary>
        [DataMember]
        public double Y { get { return y; } set { y = value; } }
    }    
}
