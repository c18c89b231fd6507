/*
 * Four independent data contract classes carry plain values for serialization under one XML
 * namespace. Each keeps private fields exposed through public properties marked as data members,
 * so the serializer reads and writes through the accessors. No accessor validates, converts or
 * relates values, and the classes share no state or call order. Every constructor and accessor is
 * marked so the JIT never inlines it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
  /// <summary>
  /// The contract Name and Namespace, not the CLR names, set the serialized element names, so
  /// changing either breaks exchange with peers that use the current contract.
  /// </summary>
  [DataContract(Name = "ICTileData", Namespace = "urn:ic.cyrania.net")]
  public class ICTileData
  {
    private string id;
    private string source;

    /// <summary>
    /// DataContractSerializer does not run this constructor when deserializing, so logic added here
    /// would not reach deserialized instances.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICTileData()
    {
    }

    /// <summary>
    /// Members lack IsRequired, so an element missing on input leaves the default: null for
    /// strings, 0 for ints, false for bools.
    /// </summary>
    [DataMember]
    public string ID
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.id; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.id = value; }
    }

    [DataMember]
    public string Source
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.source; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.source = value; }
    }
  }

  [DataContract(Name = "ICColorManager", Namespace = "urn:ic.cyrania.net")]
  public class ICColorManager
  {
    private string startColor;
    private string endColor;
    private int tolerance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICColorManager()
    {
    }

    [DataMember]
    public string StartColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.startColor; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.startColor = value; }
    }

    [DataMember]
    public string EndColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.endColor; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.endColor = value; }
    }

    [DataMember]
    public int Tolerance
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.tolerance; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.tolerance = value; }
    }
  }

  /// <summary>
  /// With no Order on any member, DataContractSerializer writes members alphabetically: ID,
  /// IsBinary, Length, Offset, State, TotalLength, Value.
  /// </summary>
  [DataContract(Name = "ICChunkItem", Namespace = "urn:ic.cyrania.net")]
  public class ICChunkItem
  {
    private string id;
    private int offset;
    private int state;
    private int length;
    private string value;
    private bool isBinary;
    private int totalLength;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICChunkItem()
    {
    }

    [DataMember]
    public string ID
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.id; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.id = value; }
    }

    /// <summary>
    /// Offset, Length and TotalLength are stored as given, and nothing here enforces any relation
    /// between them or rejects negative values.
    /// </summary>
    [DataMember]
    public int Offset
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.offset; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.offset = value; }
    }

    [DataMember]
    public int State
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.state; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.state = value; }
    }

    [DataMember]
    public int Length
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.length; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.length = value; }
    }

    [DataMember]
    public string Value
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.value; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.value = value; }
    }

    /// <summary>
    /// IsBinary and Value are independent; setting one never changes the other.
    /// </summary>
    [DataMember]
    public bool IsBinary
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.isBinary; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.isBinary = value; }
    }

    [DataMember]
    public int TotalLength
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.totalLength; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.totalLength = value; }
    }
  }

  /// <summary>
  /// Holds two strings with no checks, so either may be null or empty after deserialization.
  /// </summary>
  [DataContract(Name = "ICSourceValues", Namespace = "urn:ic.cyrania.net")]
  public class ICSourceValues
  {
    private string scriptName;
    private string scriptSource;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICSourceValues()
    {
    }

    [DataMember]
    public string ScriptName
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.scriptName; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.scriptName = value; }
    }

    [DataMember]
    public string ScriptSource
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return this.scriptSource; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { this.scriptSource = value; }
    }
  }
}
