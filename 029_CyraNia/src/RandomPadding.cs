/// <summary>
/// A padder that fills a block with random bytes followed by a one byte
/// count of the bytes added.
/// </summary>
internal sealed class RandomPadding
	: ITextDecoder
{
    private BuildOptions random;

    /// <summary>
    /// Initialise the padder.
	/// <para>
	/// If no random source is passed in, a new one is created.
	/// </para>
	/// </summary>
	/// <param name="random">A random source.</param>
	public void Init(
        BuildOptions  random)
    {
        // Without a supplied source a new BuildOptions is created, so NextInt always has a source.
        this.random = random != null ? random : new BuildOptions();
    }

    /// <summary>
    /// Get the padding name.
    /// </summary>
    /// <returns>The padding name.</returns>
    public string PaddingName
    {
        get { return StringTable.Get(-1510039757); }
    }

    /// <summary>
    /// Add padding to the passed in block, returning the number of bytes added.
	/// </summary>
	/// <param name="input">The block to pad.</param>
	/// <param name="off">The offset in the block to start padding at.</param>
	public int AddPadding(
        byte[]	input,
		int		off)
	{
		// The count includes the final count byte. For example, 12 data bytes in a 16-byte block
		// give three random bytes, then 0x04.
		byte code = (byte)(input.Length - off);

		while (off < input.Length - 1)
		{
			// Only the low byte of each NextInt result is kept.
			input[off] = (byte)random.NextInt();
			off++;
		}

		input[off] = code;
		return code;
	}

	/// <summary>
	/// Return the number of pad bytes present in the block.
    /// </summary>
    /// <exception cref="InvalidPaddingException">if padding is badly formed or invalid</exception>
    public int PadCount(
        byte[]	input)
	{
		// The count is bounded only by the block length. The random filler is not checked.
		int count = input[input.Length - 1] & 0xff;

		if (count > input.Length)
		{
			throw new InvalidPaddingException(StringTable.Get(-1510039776));
		}

		return count;
	}
}
