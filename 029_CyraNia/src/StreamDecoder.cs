/*
 * Declares a decoder object's state: settings, reader and position fields set from outside;
 * instance working buffers, counters and tree references; and static read-only tables shared by
 * every instance. The constructor passes its arguments to the ValueValidator base and gives each
 * new instance its own BitSource.
 */
using System;

internal sealed partial class StreamDecoder : ValueValidator
{
    internal DecoderOptions Options;
    internal BitReader Reader;
    internal BlockHeader Header;
    internal int Position;
    internal int Length;

    internal int Flags;
    internal string Name;
    internal int Version;
    internal string Label2;
    internal ExecutionContext.OutputSink Output;
    /// <summary>
    /// Being static and read-only, these table references are shared by every StreamDecoder and
    /// cannot be reassigned after type initialization.
    /// </summary>
    static readonly CodeTable[] codeTables1;
    static readonly CodeTable[] codeTables2;
    static readonly CodeTable[] codeTables3;
    /// <summary>
    /// This constructor assigns only bitSource, so inputSource stays null until some other code
    /// sets it.
    /// </summary>
    IBitSource inputSource;
    IBitSource bitSource;
    int state1;
    int state2;
    int state3;
    TreeNode currentNode;
    byte[] buffer;
    int state4;
    int state5;
    int state6;
    int[] counts;
    int state7;
    int state8;
    int state9;
    int state10;
    int state11;
    int state12;
    int state13;
    DecodeState decodeState;
    bool flag;
    byte[] inputBuffer;
    int state14;
    int state15;
    int state16;
    byte[] outputBuffer;
    int state17;
    static readonly int[] lookupTable1;
    static readonly int[] lookupTable2;
    static readonly int[] lookupTable3;
    static readonly short[] shortTable1;
    static readonly short[] shortTable2;
    static readonly HuffmanTree staticTree1;
    static readonly HuffmanTree staticTree2;
    static readonly HuffmanTree[] staticTrees;
    static readonly int[] indexTable;
    static readonly byte[] byteTable1;
    static readonly byte[] byteTable2;
    static readonly byte[] byteTable3;
    /// <summary>
    /// The base constructor runs first with context, descriptor and name; each decoder then gets a
    /// fresh BitSource, so no two instances built here share one.
    /// </summary>
    public StreamDecoder(ExecutionContext context, Descriptor descriptor, string name) : base(context, descriptor, name)
    {
        bitSource = new BitSource();
    }
}
