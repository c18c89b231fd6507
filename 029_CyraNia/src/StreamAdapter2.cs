using System;
using System.IO;
/// <summary>
/// Forwards each call on an untyped object to System.IO.Stream; a null or non-Stream argument
/// raises ArgumentException.
/// </summary>
internal class StreamAdapter2
{
	public virtual int 
		Read(object stream, byte[] buffer, int 
		offset, int 
		count)
	{
		Stream source = stream as Stream;
		if (source == null)
			throw new ArgumentException(StringTable.Get(-1510130233));
		// Returns the count actually read, which may be below count and is 0 at end of stream.
		return source.Read(buffer, offset, count);
	}
	public virtual void Write(object stream, byte[] buffer, int 
		offset, int 
		count)
	{
		Stream target = stream as Stream;
		if (target == null)
			throw new ArgumentException(StringTable.Get(-1510130410));
		target.Write(buffer, offset, count);
	}
	public virtual long Seek(object stream, long position, System.IO.SeekOrigin origin)
	{
		// Position -1 is returned before the type check, so it never throws, even for a null
		// argument.
		if (position == -1L)
			return -1L;
		Stream source = stream as Stream;
		if (source == null)
			throw new ArgumentException(StringTable.Get(-1510130400));
		return source.Seek(position, origin);
	}
	public virtual void Close(object stream)
	{
		Stream source = stream as Stream;
		if (source == null)
			throw new ArgumentException(StringTable.Get(-1510130307));
		source.Close();
	}
	public virtual long GetLength(object stream)
	{
		Stream source = stream as Stream;
		if (source == null)
			throw new ArgumentException(StringTable.Get(-1510130552));
		// Streams without seek support throw NotSupportedException here instead.
		return source.Length;
	}
}
