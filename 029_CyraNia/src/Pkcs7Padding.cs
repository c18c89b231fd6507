/// <summary>
/// A padder that fills the rest of a block with bytes holding the pad count.
/// </summary>
internal sealed class Pkcs7Padding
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
        get { return StringTable.Get(-1510039916); }
    }

    /// <summary>
    /// Add padding to the passed in block.
    /// <para>
    /// Return the number of bytes added and update the block to contain the padding.
	/// </para>
	/// </summary>
	/// <param name="input">The block to pad.</param>
	/// <param name="off">The offset in the block to start padding at.</param>
	public int AddPadding(
        byte[]	input,
		int		off)
	{
		// Each pad byte holds the count. For example, 5 data bytes in a 16-byte block give eleven
		// bytes of 0x0b. A count above 255 would not fit in the byte.
		byte code = (byte)(input.Length - off);

		while (off < input.Length)
		{
			input[off] = code;
			off++;
		}

		return code;
	}

	/// <summary>
	/// Return the number of pad bytes present in the block.
    /// </summary>
    /// <exception cref="InvalidPaddingException">if padding is badly formed or invalid</exception>
    public int PadCount(
        byte[]	input)
	{
		int count = input[input.Length - 1];

		// AddPadding always writes at least one byte and never more than the block. Any other
		// count cannot have come from it.
		if (count < 1 || count > input.Length)
		{
			throw new InvalidPaddingException(StringTable.Get(-1510039776));
		}

		// Every one of the last count bytes must hold the count, not only the final one.
		for (int i = 1; i <= count; i++)
		{
			if (input[input.Length - i] != count)
			{
				throw new InvalidPaddingException(StringTable.Get(-1510039776));
			}
		}

		return count;
	}
}
