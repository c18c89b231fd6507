using System.Runtime.Serialization;

namespace CyraNia.Blazor.Models
{
  /// <summary>
  /// Represents the ICRectangle Object.
  /// </summary>
  [DataContract]
  public class ICRectangle
  {
    /// <summary>
    /// Width and height are stored as given; nothing here rejects negative or zero sizes.
    /// </summary>
    int x;
    int y;
    int width;
    int height;
    /// <summary>
    /// Gets or sets the rectangle x.
    /// </summary>
    [DataMember]
    public int X { get => x; set => x = value; }
    /// <summary>
    /// Get or sets the rectangle y.
    /// </summary>
    [DataMember]
    public int Y { get => y; set => y = value; }
    /// <summary>
    /// Get or sets the rectangle width.
    /// </summary>
    [DataMember]
    public int Width { get => width; set => width = value; }
    /// <summary>
    /// Get or sets the rectangle height.
    /// </summary>
    [DataMember]
    public int Height { get => height; set => height = value; }
  }
}
