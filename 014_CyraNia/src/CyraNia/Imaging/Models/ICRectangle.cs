/*
 * Holds a rectangle's position and size as serializable integers and converts them to a
 * System.Drawing.Rectangle.
 */
namespace CyraNia.Imaging.Models
{
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;

    /// <summary>
    /// The contract name differs from the class name, so serialized data uses ICRectangleValues,
    /// and renaming the class leaves that name unchanged.
    /// </summary>
    [DataContract(Name = "ICRectangleValues", Namespace = "urn:ic.cyrania.net")]
    public class ICRectangle
    {
        [DataMember]
        public int X
        {
            get;
            set;
        }

        [DataMember]
        public int Y
        {
            get;
            set;
        }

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
        /// Copies the four values across with no checks, so Width = -3 gives a Rectangle whose
        /// Width is -3; the result is a struct value, independent of this object.
        /// </summary>
        public Rectangle ToRectangle()
        {
            return new Rectangle
            {
                X = X,
                Y = Y,
                Width = Width,
                Height = Height
            };
        }
    }
}
