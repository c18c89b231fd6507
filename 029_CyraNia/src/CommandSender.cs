/*
 * Two AttributeBase subclasses store values by MessageKind through SetValue. CommandSender wraps
 * integers, bytes, text or a ready message under one kind per method. TransformLayer links a host,
 * that host's context, a six-entry matrix and a lazily created data block. Initialize writes the
 * host data and matrix, then registers the layer and its cache with the context.
 */
using System;


internal class CommandSender : AttributeBase
{
    public void SendIntegers(int[] values)
    {
        EncodableVector vector = new EncodableVector();
        // Values go into the vector in array order; an empty array still stores an empty vector.
        for (int i = 0; i < values.Length; ++i)
        {
            vector.Add(new CodeMessage(values[i]));
        }
        this.SetValue(MessageKind.IntList, vector);
    }
    public void SendBytes(byte[] data)
    {
        // Unlike SendRawBytes, this stores the output of Encode(true) rather than the DataMessage
        // itself.
        this.SetValue(MessageKind.BytesData, new DataMessage(data).Encode(true));
    }
    public void SendRawBytes(byte[] data)
    {
        this.SetValue(MessageKind.BytesRaw, new DataMessage(data));
    }
    public void SendText(string text)
    {
        // All four text senders pass the same table entry as the second argument and differ only
        // in kind.
        this.SetValue(MessageKind.TextData, new DataMessage(text, StringTable.Get(-1510198475)));
    }
    public void SendMessage(RawMessage message)
    {
        this.SetValue(MessageKind.Direct, message);
    }
    public void SendLabel(string text)
    {
        this.SetValue(MessageKind.TextLabel, new DataMessage(text, StringTable.Get(-1510198475)));
    }
    public void SendTag(string text)
    {
        this.SetValue(MessageKind.TextTag, new DataMessage(text, StringTable.Get(-1510198475)));
    }
    public void SendName(string text)
    {
        this.SetValue(MessageKind.TextName, new DataMessage(text, StringTable.Get(-1510198475)));
    }
}

internal sealed class TransformLayer : AttributeBase
{
    protected Host host;

    protected Context resolver;

    /// <summary>
    /// The default holds six entries, the length SetMatrix requires.
    /// </summary>
    protected float[] matrix = new float[] { 1, 0, 0, 1, 0, 0 };

    protected MessageKind keyName;

    protected DataBlock cache;

    public TransformLayer(Host owner)
    {
        this.resolver = owner.GetContext();
        this.SetValue(MessageKind.Initial, new CodeMessage(2));
        this.host = owner;
    }

    internal MessageKind GetKey()
    {
        return this.keyName;
    }

    internal MessageKind GetHostKind()
    {
        return this.host.GetHostKind();
    }

    internal DataBlock GetCache()
    {
        if (this.cache == null)
        {
            // The first call creates the block; later calls return that same instance.
            this.cache = this.resolver.CreateDataBlock();
        }
        return this.cache;
    }

    internal DataBlock GetHostData()
    {
        return this.host.GetHostData();
    }

    internal void SetKey(int index)
    {
        // The key is the table string followed by the index digits, so index 3 appends "3".
        this.keyName = new MessageKind(StringTable.Get(-1510202722) + index.ToString());
    }

    internal void Initialize()
    {
        this.SetValue(MessageKind.HostData, this.GetHostData());
        // The vector is built from the array held at this moment; a later SetMatrix assigns a new
        // array to the field.
        this.SetValue(MessageKind.MatrixData, new EncodableVector(this.matrix));
        this.resolver.Register(this, this.GetCache());
    }

    public float[] GetMatrix()
    {
        return this.matrix;
    }
    public void SetMatrix(float[] values)
    {
        if (values.Length != 6)
        {
            throw new System.Exception(StringTable.Get(-1510166619));
        }
        // The caller's array is stored by reference, so GetMatrix returns that same array.
        this.matrix = values;
    }

    public Host GetHost()
    {
        return this.host;
    }
    internal PageBinding GetView()
    {
        return this.host.GetView();
    }
}
