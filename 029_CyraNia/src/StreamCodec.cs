/// <summary>
/// Abstract base that stores a level fixed at construction, plus a shared Remaining counter for
/// subclasses. Subclasses supply Process overloads over byte arrays, taking either a boolean or an
/// integer final mode, or a progress sink. They also supply size and count queries and Reset.
/// </summary>
internal abstract class StreamCodec
{
    protected internal int Remaining;
    protected internal int Level;

    public abstract int Process();

    public abstract int GetSize();

    public abstract int GetCount();

    public abstract int Process(byte[] bits, int byteOffet, bool reversed, bool isInverted, bool blackFlag);

    public abstract int Process(byte[] bits, int byteOffet, bool reversed, bool isInverted, int blackMode);

    public abstract void Reset();

    public abstract void Process(ProgressSink sink);

    protected internal StreamCodec(int level)
    {
        Level = level;
    }
}
