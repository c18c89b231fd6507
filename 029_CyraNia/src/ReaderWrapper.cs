/// <summary>
/// Forwards every IReadableSource call to the Inner source passed to the constructor, so a subclass
/// can override only the members it needs to change. Each member returns the inner result
/// unchanged, except the two Refresh overloads, which also store Position() in CachedResult after
/// forwarding. Because Position is virtual, a subclass override of it decides what gets cached. The
/// constructor does not check inner, so a null source makes every forwarded call throw
/// NullReferenceException. Peek and Read hand the given Cell to Inner and return whatever Cell it
/// gives back.
/// </summary>
internal abstract class ReaderWrapper : IReadableSource
{
	protected internal int CachedResult;
	protected internal IReadableSource Inner;

	protected internal ReaderWrapper(IReadableSource inner)
	{
		Inner = inner;
	}

	public virtual int ReadByte()
	{
		return Inner.ReadByte();
	}

	public virtual int ReadUInt16()
	{
		return Inner.ReadUInt16();
	}

	public virtual int ReadInt32()
	{
		return Inner.ReadInt32();
	}

	public virtual int ReadInt16()
	{
		return Inner.ReadInt16();
	}

	public virtual int Tell()
	{
		return Inner.Tell();
	}

	public virtual int Available()
	{
		return Inner.Available();
	}

	public virtual int Length()
	{
		return Inner.Length();
	}

	public virtual int Position()
	{
		return Inner.Position();
	}

	public virtual int ReadAheadCount()
	{
		return Inner.ReadAheadCount();
	}

	public virtual int ReadUInt32()
	{
		return Inner.ReadUInt32();
	}

	public virtual int ReadSByte()
	{
		return Inner.ReadSByte();
	}

	public virtual int ReadChar()
	{
		return Inner.ReadChar();
	}

	public virtual int ReadByte(int value)
	{
		return Inner.ReadByte(value);
	}

	public virtual int ReadUInt16(int value)
	{
		return Inner.ReadUInt16(value);
	}

	public virtual int ReadByte(int first, int second)
	{
		return Inner.ReadByte(first, second);
	}

	public virtual int ReadUInt16(int first, int second)
	{
		return Inner.ReadUInt16(first, second);
	}

	public virtual int ReadInt32(int value)
	{
		return Inner.ReadInt32(value);
	}

	public virtual int ReadInt16(int value)
	{
		return Inner.ReadInt16(value);
	}

	public virtual int Tell(int value)
	{
		return Inner.Tell(value);
	}

	public virtual void Refresh(int first, int second)
	{
		Inner.Refresh(first, second);
		CachedResult = Position();
	}

	public virtual void Refresh()
	{
		Inner.Refresh();
		CachedResult = Position();
	}

	public virtual Cell Peek(Cell cell)
	{
		return Inner.Peek(cell);
	}

	public virtual int Available(int value)
	{
		return Inner.Available(value);
	}

	public virtual int Length(int value)
	{
		return Inner.Length(value);
	}

	public virtual Cell Read(Cell cell)
	{
		return Inner.Read(cell);
	}

	public virtual int Flush()
	{
		return Inner.Flush();
	}
}
