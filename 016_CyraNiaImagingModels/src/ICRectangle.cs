/*
 * Serializable rectangle whose four integer fields travel under the contract name
 * ICRectangleValues and convert into a System.Drawing Rectangle for drawing code.
 */
#region Usings

using System.Drawing;
using System.Runtime.Serialization;

#endregion

namespace CyraNia.Imaging.Models; 

[DataContract(Name = "ICRectangleValues", Namespace = "urn:ic.cyrania.net")]
public class ICRectangle
{
    [DataMember]
    public int X { get; set; }

    [DataMember]
    public int Y { get; set; }

    [DataMember]
    public int Width { get; set; }

    [DataMember]
    public int Height { get; set; }

    /// <summary>
    /// Copies the fields straight across, so X and Y stay the top-left corner and no sign or size
    /// check is made.
    /// </summary>
    public Rectangle ToRectangle()
    {
        return new Rectangle(X, Y, Width, Height);
    }
}
