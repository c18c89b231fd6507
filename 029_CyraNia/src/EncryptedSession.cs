/*
 * Wraps a Stream in a CipherStream and forwards every call to it, so all reading, writing,
 * copying, flushing and resetting behave as that CipherStream does. A few methods adapt their
 * arguments first: bool flags become 1 or 0, strings are turned into bytes by ByteConverter, and
 * keyed payload writes combine the key with the payload's identifier.
 */
using System.IO;
using System.Collections;


internal sealed class EncryptedSession :  CipherBase , IBlockCopier 
{	
	public EncryptedSession(Stream stream)
	{
		this.cipherStream = new CipherStream(stream);
	}


	public void WritePayload(CipherPayload payload)
	{
		this.cipherStream.WritePayload(payload);
	}

	public void WritePayloadList(CipherPayload payload, ArrayList items)
	{
		this.cipherStream.WritePayload(payload, items);
	}

	public void WritePayloadWithKey(CipherPayload payload, string key)
	{
		// The key and the payload's identifier are combined into one string, which is passed along
		// with the payload.
		this.cipherStream.WritePayload(payload, StringCombiner.Combine(key, payload.GetIdentifier()));
	}
	public void ReadPayload(CipherPayload payload)
	{
		this.cipherStream.ReadPayload(payload);
	}

	
	public void WriteBytes(byte[] first, byte[] second, int count, bool flag)
	{
		// The bool becomes 1 for true and 0 for false, the int form that CopyBytes takes.
		this.cipherStream.CopyBytes(first, second, count, flag ? 1 : 0);
	}
	public void WriteEncodedStrings(bool flag, string first, string second, int count)
	{			
		// The flag comes first here but last in WriteBytes, so callers must mind the argument
		// order.
		this.WriteBytes(ByteConverter.GetBytes(first), ByteConverter.GetBytes(second), count, flag);
	}
	
	public void FlushCipher()
	{
		this.cipherStream.Flush();
	}		

	public void CloseCipher()
	{
		this.cipherStream.Close();
	}

	public void WriteText(string text)
	{ 
		// The second argument is true only when StringValidator does not report the text as empty.
		this.cipherStream.WriteText(text, !StringValidator.IsEmpty(text));
	}

	public void WriteList(ArrayList items)
	{
		this.cipherStream.WriteList(items);
	}

	/// <summary>
	/// Returns the underlying CipherStream as a Context, so callers can reach it directly without
	/// going through this wrapper.
	/// </summary>
	public Context GetCipherStream()
	{
		return this.cipherStream;
	}

	public bool IsCipherReady()
	{
		return this.cipherStream.IsReady();
	}
	public void ResetCipher()
	{
		this.cipherStream.Reset();
	}

	public void CopyBytes(byte[] source, byte[] target, int count, int flag)
	{
		this.cipherStream.CopyBytes(source, target, count, flag);
	}

	public void InitializeKey(MessageKind kind, GlyphReference reference)
	{
		this.cipherStream.InitializeKey(kind, reference);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetCipherMode(int mode)
	{
		this.cipherStream.SetCipherMode(mode);
	}

	public void CopyItems(BufferSegment[] segments, int[] offsets, int count)
	{
		this.cipherStream.CopyItems(segments, offsets, count);
	}

	/// <summary>
	/// Set once in the constructor, and every method delegates to it.
	/// </summary>
	private CipherStream cipherStream;
}
