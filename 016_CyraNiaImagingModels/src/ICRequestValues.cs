/*
 * Parameter bag for image operations, holding a target size, red, green and blue amounts each
 * paired with a flag saying whether to apply it, and typed slots for a float, an integer, an
 * integer range, an sbyte, a short, a double, a byte, a boolean and a hex string. Every property
 * is a data member, so all of them serialize whether set or not.
 */
#region Usings

using System.Runtime.Serialization;

#endregion

namespace CyraNia.Imaging.Models; 

[DataContract(Name = "ICRequestValues", Namespace = "urn:ic.cyrania.net")]
public class ICRequestValues
{
    #region Properties

    [DataMember]
    public int Width { get; set; }

    [DataMember]
    public int Height { get; set; }

    /// <summary>
    /// Channel amounts are separate from the Apply flags below, so a value can be present while its
    /// flag stays false.
    /// </summary>
    [DataMember]
    public double Red { get; set; }

    [DataMember]
    public double Green { get; set; }

    [DataMember]
    public double Blue { get; set; }

    [DataMember]
    public float FloatValue { get; set; }

    [DataMember]
    public int Int32Value { get; set; }

    /// <summary>
    /// Min and Max are plain fields; nothing here checks that the minimum is not above the maximum.
    /// </summary>
    [DataMember]
    public int MinInt32Value { get; set; }

    [DataMember]
    public int MaxInt32Value { get; set; }

    [DataMember]
    public sbyte sbyteValue { get; set; }

    [DataMember]
    public short shortValue { get; set; }

    [DataMember]
    public double DoubleValue { get; set; }

    [DataMember]
    public byte ByteValue { get; set; }

    [DataMember]
    public bool BooleanValue { get; set; }

    [DataMember]
    public bool ApplyRed { get; set; }

    [DataMember]
    public bool ApplyGreen { get; set; }

    [DataMember]
    public bool ApplyBlue { get; set; }

    [DataMember]
    public string HexValue { get; set; }
    #endregion
}
