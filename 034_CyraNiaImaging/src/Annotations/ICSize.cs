/*
 * A width and height in doubles that can be serialized, with a check that neither value is zero.
 */
using System.Windows;

namespace CyraNia.Imaging.Annotations
{
    [System.Runtime.Serialization.DataContract()]
    public class ICSize
    {
        [System.Runtime.Serialization.DataMember()]
        public double Width { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public double Height { get; set; }

        public bool IsValid
        {
            get
            {
                // Only zero fails, so Width -3 with Height 2 counts as valid.
                if (this.Width != 0 && this.Height != 0)
                    return true;

                return false;
            }
        }
    }
}
