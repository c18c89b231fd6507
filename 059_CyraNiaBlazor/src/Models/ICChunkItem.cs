using System.Runtime.Serialization;

namespace CyraNia.Blazor.Models
{
  /// <summary>
  /// Represents the ICChunkItem Object.
  /// </summary>
  [DataContract]
  public class ICChunkItem
  {
    /// <summary>
    /// Every member is a DataMember, so all five values travel when the chunk is serialized by a
    /// DataContract serializer.
    /// </summary>
    string id;
    string value;
    /// <summary>
    /// The meaning of state codes is not defined here; producer and consumer must agree on it.
    /// </summary>
    int state;
    int offset;
    int totalChunks;
    /// <summary>
    /// Get or sets the chunk id.
    /// </summary>
    [DataMember]
    public string ID { get => id; set => id = value; }
    /// <summary>
    /// Value representing the chunk.
    /// </summary>
    [DataMember]
    public string Value { get => value; set => this.value = value; }
    /// <summary>
    /// Value representing the state.
    /// </summary>
    [DataMember]
    public int State { get => state; set => state = value; }
    /// <summary>
    /// Value representing the offset.
    /// </summary>
    [DataMember]
    public int Offset { get => offset; set => offset = value; }
    /// <summary>
    /// Value representing the total chunks.
    /// </summary>
    [DataMember]
    public int TotalChunks { get => totalChunks; set => totalChunks = value; }
  }
}
