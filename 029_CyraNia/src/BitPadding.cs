/// <summary>
/// A padder that adds a single 0x80 byte followed by zero bytes.
/// </summary>
internal sealed class BitPadding
	: ITextDecoder
{
    /// <summary>
    /// Initialise the padder. The random source is not used.
	/// </summary>
	/// <param name="random">A random source.</param>
	public void Init(
        BuildOptions  random)
    {
    }

    /// <summary>
    /// Get the padding name.
    /// </summary>
    /// <returns>The padding name.</returns>
    public string PaddingName
    {
        get { return StringTable.Get(-1510039730); }
    }

    /// <summary>
    /// Add the pad bytes to the passed in block, returning the
    /// number of bytes added.
    /// </summary>
    public int AddPadding(
        byte[]	input,
		int		inOff)
	{
		// The count includes the 0x80 marker. inOff must be below the block length, because the
		// marker is written there unconditionally.
		int added = input.Length - inOff;

		input[inOff] = 0x80;
		inOff++;

		while (inOff < input.Length)
		{
			input[inOff] = 0;
			inOff++;
		}

		return added;
	}

	/// <summary>
	/// Return the number of pad bytes present in the block.
    /// </summary>
    /// <exception cref="InvalidPaddingException">if padding is badly formed or invalid</exception>
    public int PadCount(
        byte[]	input)
	{
		int count = input.Length - 1;

		// Scans back over trailing zeros to the marker. The scan stops at index 0, so for an
		// all-zero block input[0] is tested.
		while (count > 0 && input[count] == 0)
		{
			count--;
		}

		// The first non-zero byte from the end must be the marker. For example, a 16-byte block
		// ending 0x80 00 00 gives 3.
		if (input[count] != 0x80)
		{
			throw new InvalidPaddingException(StringTable.Get(-1510039776));
		}

		return input.Length - count;
	}
}
