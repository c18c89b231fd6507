using System;
using System.Collections;
using System.IO;

/// <summary>
/// Enumerates the nodes of a tree in key order, ascending or descending,
/// yielding either the keys or the values of the nodes.
/// </summary>
/// <seealso cref="IEnumerator"/>
internal sealed class TreeEnumerator : System.Collections.IEnumerator
{
	private System.Collections.Stack stack;
	private bool returnKeys;
	private bool descending;
	private TreeNode2 root;
	private IComparable key;
	private object value;
	private bool beforeFirst = true;

	/// <summary>
	/// Constructor.
	/// </summary>
	private TreeEnumerator()
	{
	}
	
	/// <summary>
	/// Creates an instance that enumerates a tree in key order.
	/// </summary>
	/// <param name="root">The tree to enumerate.</param>
	/// <param name="returnKeys">whether the keys rather than the values are returned</param>
	/// <param name="descending">whether the tree is walked from the largest key down.</param>
	public TreeEnumerator(TreeNode2 root, bool returnKeys, bool descending)
	{
		stack = new System.Collections.Stack();
		this.returnKeys = returnKeys;
		this.descending = descending;
		this.root = root;
		Reset();
	}

    public IComparable GetKey()
    {
        return key;
    }

    public void SetKey(IComparable value)
    {
        key = value;
    }

    public object GetValue()
    {
        return value;
    }

    public void SetValue(object value)
    {
        this.value = value;
    }

	/// <summary>
	/// Resets the enumerator.
	/// </summary>
	public void Reset()
	{
		// The stack holds nodes whose turn has not come yet, with the next one on top. An empty
		// tree (root is Nil) leaves it empty, so MoveNext returns false at once.
		beforeFirst = true;
		stack.Clear();
		TreeNode2 node = root;
		
		if (descending)
		{
			while (node != NodeSentinels.Nil)
			{
				stack.Push(node);
				node = node.GetRight();
			}
			return;
		}

		while (node != NodeSentinels.Nil)
		{
			stack.Push(node);
			node = node.GetLeft();
		}
	}

	/// <summary>
	/// Gets the current node.
	/// </summary>
	public object Current  
	{
		get
		{
			// Current throws before the first MoveNext and after MoveNext has returned false.
			if (beforeFirst)
				throw new InvalidOperationException(StringTable.GetString(-1510402714));

			if (returnKeys)
				return GetKey();
			return GetValue();
		}
	}

	/// <summary>
	/// Returns whether there is a next node.
	/// </summary>
	/// <returns><c>true</c> if the stack is not empty.</returns>
	public bool HasPending()
	{
		return stack.Count > 0;
	}
	
	/// <summary>
	/// Moves to the next node.
	/// </summary>
	/// <returns>The key or value of the next node in the tree.</returns>
	public object Advance()
	{
		if (stack.Count == 0)
			throw new InvalidOperationException(StringTable.GetString(-1510402928));
		
		// The node is peeked, not popped, so it stays below its far-side subtree. Tree 2(1,3)
		// ascending: the stack starts [2,1], then yields 1 (pops 1), then 2 (pushes 3), then 3.
		// For 3, the pop loop also removes 2 because 2's right child is 3.
		TreeNode2 node = (TreeNode2)stack.Peek();
		
		if (descending)
		{
			if (node.GetLeft() == NodeSentinels.Nil)
			{
				// Pops this node, then every ancestor whose left child was just popped; those were
				// already yielded.
				for (TreeNode2 n = (TreeNode2)stack.Pop(); HasPending() && ((TreeNode2)stack.Peek()).GetLeft() == n; n = (TreeNode2)stack.Pop());
			}
			else
			{
				for (TreeNode2 n = node.GetLeft(); n != NodeSentinels.Nil; n = n.GetRight())
					stack.Push(n);
			}
		}
		else
		{
			if (node.GetRight() == NodeSentinels.Nil)
			{				
				// Pops this node, then every ancestor whose right child was just popped; those
				// were already yielded.
				for (TreeNode2 n = (TreeNode2)stack.Pop(); HasPending() && ((TreeNode2)stack.Peek()).GetRight() == n; n = (TreeNode2)stack.Pop());
			}
			else
			{
				for (TreeNode2 n = node.GetRight(); n != NodeSentinels.Nil; n = n.GetLeft())
					stack.Push(n);
			}
		}
		
		// Key and value are cached so Current can return them without touching the stack.
		SetKey(node.GetKey());
		SetValue(node.GetValue());

		return returnKeys ? node.GetKey() : node.GetValue();
	}
	
	/// <summary>
	/// Moves to the next node.
	/// </summary>
	/// <returns>Whether there is something at Current</returns>
	public bool MoveNext()
	{
		if (HasPending())
		{
			Advance();
			beforeFirst = false;
			return true;
		}
		beforeFirst = true;
		return false;
	}

    /// <summary>
    /// Returns this same instance, so a foreach shares and advances its state without resetting it.
    /// </summary>
    public TreeEnumerator GetEnumerator()
    {
        return this;
    }
}


/// <summary>
/// Inflation stream.
/// </summary>
/// <remarks>
/// Allows you to implement a filter that is a subclass of Stream that decompresses on reads
/// in a natural way, enabling such objects to be used in existing I/O infrastructure (like some of .NET's built-in crypto stuff).
/// </remarks>
internal sealed class InflateStream : System.IO.Stream
{
	protected ZlibContext inflater = new ZlibContext();

	protected System.IO.Stream baseStream;

	/// <summary>
	/// Each refill reads at most this many (4192) bytes from the base stream.
	/// </summary>
	protected byte[] inputBuffer = new byte[4192];

	private byte[] oneByte = new byte[1];

	public InflateStream(System.IO.Stream os, bool noHeader)
	{
		this.baseStream = os;
		// With noHeader, InflateInit passes negative window bits, which selects raw deflate data
		// with no zlib header.
		inflater.InflateInit(noHeader);

		inflater.inputBuffer = inputBuffer;
		inflater.inputIndex = 0;
		inflater.availableIn = 0;
	}

	public override bool CanRead
	{
		get
		{
			return true;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return false;
		}
	}

	public override long Length
	{
		get
		{
			return 0;
		}
	}

	public override long Position
	{
		get
		{
			return 0;
		}
		set
		{
		}
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
	}

	public override long Seek(long offset, System.IO.SeekOrigin origin)
	{
		return 0;
	}

	public override void SetLength(long value)
	{
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (count == 0)
		{
			return 0;
		}

		inflater.outputBuffer = buffer;
		inflater.nextOutIndex = offset;
		inflater.availableOut = count;

		int err;

		while (true)
		{
			// Refills only once all input is used and the base stream has not ended. A zero-byte
			// read marks it finished.
			if ((inflater.availableIn == 0) && (!finished))
			{
				inflater.inputIndex = 0;
				inflater.availableIn = baseStream.Read(this.inputBuffer, 0, 4192);
				if (inflater.availableIn == 0)
				{
					inflater.availableIn = 0;
					finished = true;
				}
			}

			// Status 0 means progress, 1 means end of the compressed stream and -5 means no
			// progress was possible.
			err = inflater.Inflate(flushMode);

			// After the base stream has ended, a -5 makes this return 0; ReadByte treats any
			// result <= 0 as end.
			if (finished && err == -5)
			{
				return 0;
			}

			if (err != 0 && err != 1)
			{
				throw new System.IO.IOException("deflating: " + inflater.message);
			}

			// At the end, a call that produced nothing returns 0.
			if ((finished || err == 1))
			{
				if (inflater.availableOut == count)
					return 0;
			}
			// Loops only while nothing has been produced and more input may help.
			if (inflater.availableOut == count && err == 0)
				continue;
			break;
		}
		// Bytes written into the caller's buffer by this call.
		return count - inflater.availableOut;
	}

	public override void Flush()
	{
		baseStream.Flush();
	}

	public override void WriteByte(byte b)
	{
	}

	public override void Close()
	{
		baseStream.Close();
	}

	private bool finished;
	protected int flushMode;

	public override int ReadByte()
	{
		if (Read(oneByte, 0, 1) <= 0)
			return -1;
		// Masking keeps the result in 0..255, apart from the -1 end value.
		return oneByte[0] & 0xff;
	}
}

/// <summary>
/// Holds the buffers and state of one zlib inflate or deflate operation.
/// </summary>
internal sealed class ZlibContext 
{
	/// <summary>Next byte of input to read.</summary>
	public byte[] inputBuffer;
	/// <summary>Location to start reading.</summary>
	public int inputIndex;
	/// <summary>Number of source bytes available.</summary>
	public int availableIn;
	/// <summary>Total number of bytes read from the source.</summary>
	public long totalIn;

	/// <summary>Destination of bytes written.</summary>
	public byte[] outputBuffer;
	/// <summary>Index of the location to start writing bytes.</summary>
	public int nextOutIndex;
	/// <summary>Number of destination bytes available.</summary>
	public int availableOut;
	/// <summary>Total number of bytes written to the destination.</summary>
	public long totalOut;
	
	/// <summary>Status message.</summary>
	public string message;
	
	internal DeflateState deflateState;
	internal InflateState inflateState;
	internal int dataType;
	public long adler;
	internal Adler32Checksum2 checksum = new Adler32Checksum2();

	/// <summary>
	/// Creates an empty context.
	/// </summary>
	public ZlibContext()
	{
	}

	/// <summary>
	/// Initializes an inflator.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int InflateInit()
	{
		// 15 window bits is the zlib default and largest window.
		return InflateInit(15);
	}
	
	/// <summary>
	/// Initializes an inflator.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int InflateInit(bool nowrap)
	{
		return InflateInit(15, nowrap);
	}
	
	/// <summary>
	/// Initializes an inflator.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int InflateInit(int w)
	{
		return InflateInit(w, false);
	}

	/// <summary>
	/// Initializes an inflator.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int InflateInit(int w, bool nowrap)
	{
		inflateState = new InflateState();
		// Negative window bits tell the state to skip the zlib header and trailer.
		return inflateState.Init(this, nowrap ? -w : w);
	}
	
	/// <summary>
	/// Perform inflation.
	/// </summary>
	/// <param name="f">flush.</param>
	/// <returns>zlib status code.</returns>
	public int Inflate(int f) 
	{
		// -2 is returned when no inflate state has been created.
		if (inflateState == null)
			return -2;
		return inflateState.Inflate(this, f);
	}

	/// <summary>
	/// Terminates inflation.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int InflateFinish() 
	{
		if (inflateState == null)
			return -2;
		int ret = inflateState.End(this);
		// Dropping the state makes later inflate calls return -2.
		inflateState = null;
		return ret;
	}

	/// <summary>
	/// Synchronizes inflation.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int InflateEnd()
	{
		// This calls Sync, not End, and keeps the state.
		if(inflateState == null)
			return -2;
		return inflateState.Sync(this);
	}

	/// <summary>
	/// Sets the inflator dictionary.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int SetInflateDictionary(byte[] dictionary, int dictLength)
	{
		if(inflateState == null)
			return -2;
		return inflateState.SetDictionary(this, dictionary, dictLength);
	}
	
	/// <summary>
	/// Initializes a deflator.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int DeflateInit(int level)
	{
		return DeflateInit(level, 15);
	}

	/// <summary>
	/// Initializes a deflator.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int DeflateInit(int level, bool nowrap)
	{
		return DeflateInit(level, 15, nowrap);
	}

	/// <summary>
	/// Initializes a deflator.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int DeflateInit(int level, int bits)
	{
		return DeflateInit(level, bits, false);
	}

	/// <summary>
	/// Initializes a deflator.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int DeflateInit(int level, int bits, bool nowrap)
	{
		deflateState = new DeflateState();
		return deflateState.Init(this, level, nowrap ? -bits : bits);
	}
	
	/// <summary>
	/// Performs deflation.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int Deflate(int flush)
	{
		if(deflateState == null)
			return -2;
		return deflateState.Deflate(this, flush);
	}
	
	/// <summary>
	/// Terminates deflation.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int DeflateEnd()
	{
		if(deflateState == null)
			return -2;
		int ret = deflateState.End();
		deflateState = null;
		return ret;
	}
	
	/// <summary>
	/// Tune the deflator.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int DeflateParams(int level, int strategy)
	{
		if(deflateState == null)
			return -2;
		return deflateState.SetParams(this, level, strategy);
	}

	/// <summary>
	/// Sets the deflator dictionary.
	/// </summary>
	/// <returns>zlib status code.</returns>
	public int SetDeflateDictionary(byte[] dictionary, int dictLength)
	{
		if(deflateState == null)
			return -2;
		return deflateState.SetDictionary(this, dictionary, dictLength);
	}

	// Flush as much pending output as possible. All deflate() output goes
	// through this function so some applications may wish to modify it
	// to avoid allocating a large outputBuffer and copying into it.
	// (See also ReadInput()).
	internal void FlushPendingOutput()
	{
	int len = deflateState.pending;

	// Copies no more than the caller has room for; the rest stays pending. Example: 100 pending
	// with 40 free copies 40, leaving 60 and advancing pending_out by 40.
	if(len > availableOut) len = availableOut;
	if(len == 0) return;

	System.Array.Copy(deflateState.pending_buf, deflateState.pending_out, 
	                 outputBuffer, nextOutIndex, len);

	nextOutIndex+= len;
	deflateState.pending_out += len;
	totalOut += len;
	availableOut -= len;
	deflateState.pending -= len;
	// Once drained, the next pending data starts at the head of the buffer again.
	if(deflateState.pending == 0) {
	    deflateState.pending_out = 0;
	}
}
    
	// Read a new buffer from the current input stream, update the adler32
	// and total number of bytes read.
	internal int ReadInput(byte[] buf, int start, int size)
	{
	int len = availableIn;

	if(len > size) len = size;
	if(len == 0) return 0;

	availableIn -= len;

	// The Adler-32 checksum is updated only for wrapped streams. This reads deflateState, so a
	// deflate state must exist.
	if(deflateState.noheader == 0) {
	    adler = checksum.Update(adler, inputBuffer, inputIndex, len);
	}
	Array.Copy(inputBuffer, inputIndex, buf, start, len);
	inputIndex += len;
	totalIn += len;
	return len;
    }

    public void ReleaseBuffers()
    {
	inputBuffer=null;
	outputBuffer=null;
	message = null;
	checksum = null;
    }
}

/// <summary>
/// A cursor over an <c>ArrayList</c> that can move both ways and remove the last returned element.
/// </summary>
internal sealed class ListCursor
{
	private System.Collections.ArrayList list;
	private int index;
	private int lastReturned = -1;

	public ListCursor(System.Collections.ArrayList list)
	{
		this.list = list;
	}

	/// <summary>
	/// Checks whether the cursor has not reached the end of the list.
	/// </summary>
	/// <returns>Whether there is a next element.</returns>
	public bool HasNext()
	{
		// Compared against Count on every call, so removals are taken into account.
		return index != list.Count;
	}

	/// <summary>
	/// Returns the next element and moves past it.
	/// </summary>
	/// <returns>The next element.</returns>
	public object Next()
	{
		// Past the end, the ArrayList indexer throws; Previous at index 0 throws the same way.
		object item = list[index];
		lastReturned = index;
		index = index + 1;
		return item;
	}

	/// <summary>
	/// Returns the previous element and moves back to it.
	/// </summary>
	/// <returns>The previous element.</returns>
	public object Previous()
	{
		int i = index - 1;
		object item = list[i];
		index = i;
		lastReturned = i;
		return item;
	}

	/// <summary>
	/// Removes the element last returned by <c>Next</c> or <c>Previous</c>.
	/// </summary>
	/// <exception cref="InvalidOperationException">If no element was returned since the last removal.</exception>
	public void Remove()
	{
		if (lastReturned == -1)
			throw new InvalidOperationException();
		list.RemoveAt(lastReturned);
		// After Next, the removed element lies before the cursor, so the index steps back to keep
		// pointing at the same next element. After Previous, lastReturned equals index and nothing
		// shifts.
		if (lastReturned < index)
			index--;
		// Allows one Remove per Next or Previous.
		lastReturned = -1;
	}
}

/// <summary>
/// Combines a block of data in place with a keystream derived from a header.
/// </summary>
internal static class KeystreamCipher
{
	/// <summary>
	/// The transforming algorithm.
	/// </summary>
	/// <param name="header">The header from which to derive the keystream.</param>
	/// <param name="block">A block of data to transform.</param>
	/// <returns>The transformed data.</returns>
	public static byte[] Transform(byte[] header, byte[] block)
	{
		// The header must hold at least three bytes.
		byte jum3 = header[1];
		int w = block.Length;
		// The seed depends on the block length and header[1]. Example: length 5 and header[1] 1
		// give (16) ^ (8) = 24.
		byte sum = (byte)((w + 11) ^ (jum3 + 7));
		uint pattern = (header[0] | (uint)header[2] << 8) + ((uint)sum << 3);
		ushort mask = 0; 
		for (int i = 0; i < w; i++)
		{
			if ((i & 1) == 0)
			{
                // A linear congruential step that relies on uint wraparound. Each step supplies 16
                // bits: the low byte for an even index, the high byte for the next odd one.
                pattern = pattern * 214013u + 2531011u;
                mask = (ushort)(pattern >> 16);
			}
			byte pat = (byte)mask;
			mask >>= 8;
			byte t = block[i];
			block[i] = (byte)(t ^ jum3 ^ (sum + 3) ^ pat);
			// Chains on the incoming byte, so each output depends on the previous input. A second
			// run restores only the first byte in general.
			sum = t;
		}
		// The block is changed in place, and the same array is returned.
		return block;
	}
}

/// <summary>
/// Splits a string into tokens separated by delimiter characters.
/// </summary>
internal sealed class StringTokenizer
{
	private int pos;
	private string str;
	private int length;
	private bool returnDelims;
	
	/// <summary>
	/// A null str throws at str.Length.
	/// </summary>
	public StringTokenizer(string str, string delims, bool returnDelims)
	{
		this.length = str.Length;
		this.str = str;
		this.delims = delims;
		this.returnDelims = returnDelims;
		this.pos = 0;
	}

	/// <summary>
	/// Checks whether there is more to the source.
	/// </summary>
	/// <returns>Whether there remain unparsed bytes in the source.</returns>
	public bool HasMoreTokens()
	{
		// Without returnDelims, this skips leading delimiters and so moves the position.
		if (!returnDelims)
		{
			while (pos < length && delims.IndexOf(str[pos]) >= 0)
				pos++;
		}
		return pos < length;
	}

	/// <summary>
	/// Consumes the next token.
	/// </summary>
	/// <param name="newDelims">The delimiters to use instead.</param>
	/// <returns>The next token.</returns>
	public string NextToken(string newDelims)
	{
		// The new delimiters stay in effect for all later calls.
		delims = newDelims;
		return ReadToken();
	}

	/// <summary>
	/// Consumes the next token.
	/// </summary>
	/// <returns>The next token.</returns>
	/// <exception cref="IndexOutOfRangeException">If no more</exception>
	public string ReadToken()
	{
		if (returnDelims)
		{
			// With returnDelims, each delimiter character is a token of its own.
			if (pos < length && delims.IndexOf(str[pos]) >= 0)
			{
				return str.Substring(pos++, 1);
			}
		}
		else if (pos < length && delims.IndexOf(str[pos]) >= 0)
		{
			while (++pos < length && delims.IndexOf(str[pos]) >= 0) ;
		}
		
		if (pos < length)
		{
			int start = pos;
			while (++pos < length && delims.IndexOf(str[pos]) < 0) ;
			return str.Substring(start, pos - start); 
		}
		
		// Reached when only delimiters, or nothing, remain.
		throw new IndexOutOfRangeException();
	}

	/// <summary>
	/// The number of parsed tokens remaining.
	/// </summary>
	/// <returns>The number of tokens left.</returns>
	public int CountTokens()
	{
		// Counts from a local copy of the position, so the tokenizer does not move. Example:
		// "a,,b" with "," gives 2, or 4 with returnDelims, matching ReadToken.
		int count = 0, pos = this.pos;
		bool prevDelim = false;
		while (pos < length)
		{
			// count delim but don't parse
			if (delims.IndexOf(str[pos++]) >= 0)
			{
				if (prevDelim)
				{
					count++;
					prevDelim = false;
				}
				
				if (returnDelims)
				{
					count++;
				}

				continue;
			}

			prevDelim = true;
			while (pos < length && delims.IndexOf(str[pos]) < 0)
				pos++;
		}

		return count + (prevDelim ? 1 : 0);
	}

	private string delims;
}
