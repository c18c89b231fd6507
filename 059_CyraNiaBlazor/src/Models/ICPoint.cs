using System.Runtime.Serialization;

namespace CyraNia.Blazor.Models
{
  /// <summary>
  /// Represents the ICPoint Object.
  /// </summary>
  [DataContract]
  public class ICPoint
  {
    /// <summary>
    /// Integer coordinates, so fractional annotation positions from ICAnnotationObject's double X
    /// and Y are not representable here.
    /// </summary>
    int x;
    int y;
    /// <summary>
    /// Get or sets the point x.
    /// </summary>
    [DataMember]
    public int X { get => x; set => x = value; }
    /// <summary>
    ///  Get or sets the point y.
    /// </summary>
    [DataMember]
    public int Y { get => y; set => y = value; }
  }
}
