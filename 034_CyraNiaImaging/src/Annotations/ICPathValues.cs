using System.Runtime.Serialization;

namespace CyraNia.Imaging.Annotations
{
    /// <summary>
    /// Holds the values of the line or arrow annotation.
    /// This class can be used when you want easily 
    /// to serialize or to deserialize the annotation values. 
    /// </summary>
    [DataContract]
    public class ICPathValues
    {
        /// <summary>
        /// The ends are (x1, y1) and (x2, y2). They are whole numbers, so fractional positions
        /// cannot be held here.
        /// </summary>
        int x1;
        int x2;
        int y1;
        int y2;

        /// <summary>
        /// Get or set the x-cordinate of the both ends of the line annotation.
        /// </summary>
        [DataMember] public int X1 { get { return x1; } set { x1 = value; } }
        
        /// <summary>
        /// Get or set the x-cordinate of the both ends of the line annotation.
        /// </summary>
        [DataMember] public int X2 { get { return x2; } set { x2 = value; } }

        /// <summary>
        /// Get or set the y-cordinate of the both ends of the line annotation.
        /// </summary>
        [DataMember] public int Y1 { get { return y1; } set { y1 = value; } }

        /// <summary>
        /// Get or set the y-cordinate of the both ends of the line annotation.
        /// </summary>
        [DataMember] public int Y2 { get { return y2; } set { y2 = value; } }
    }
}
