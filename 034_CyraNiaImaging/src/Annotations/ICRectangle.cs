/*
 * An integer rectangle that DataContractSerializer can write and read back, with a check for
 * whether it still holds only zero values.
 */
using System.Windows;

namespace CyraNia.Imaging.Annotations
{
    [System.Runtime.Serialization.DataContract()]
    public class ICRectangle
    {
        [System.Runtime.Serialization.DataMember()]
        public int X { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public int Y { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public int Width { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public int Height { get; set; }

        public bool IsEmpty()
        {
            // Empty only when all four values are zero, so X=5, Y=0, Width=0, Height=0 counts as
            // not empty.
            if (this.X == 0 && this.Y == 0 && this.Width == 0 && this.Height == 0)
                return true;
            else
                return false;
        }
    }
}
