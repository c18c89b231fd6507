/// <summary>
/// A padder that fills a block with random bytes, or with zero bytes when no
/// random source is given, followed by a one byte count of the bytes added.
/// </summary>
internal sealed class OptionalRandomPadding
	: ITextDecoder
{
    /// <summary>
    /// Set by Init. Null means the filler bytes are zero.
    /// </summary>
    private BuildOptions random;

    /// <summary>
    /// Initialise the padder.
	/// <para>
	/// If no random source is passed in, the filler bytes are zero.
	/// </para>
	/// </summary>
	/// <param name="random">A random source.</param>
	public void Init(
        BuildOptions  random)
    {
        this.random = random;
    }

    /// <summary>
    /// Get the padding name.
    /// </summary>
    /// <returns>The padding name.</returns>
    public string PaddingName
    {
        get { return StringTable.Get(-1510039874); }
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
		// The count includes the count byte itself. For example, 10 data bytes in a 16-byte block
		// give 6 added: five filler bytes, then 0x06.
		byte code = (byte)(input.Length - off);

		// Stops one short of the end to leave room for the count byte.
		while (off < input.Length - 1)
		{
			if (random == null)
			{
				input[off] = 0;
			}
			else
			{
				input[off] = (byte)random.NextInt();
			}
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
		// Only the trailing count byte is checked. The filler carries no information and is not
		// verified.
		int count = input[input.Length - 1] & 0xff;

		if (count > input.Length)
		{
			throw new InvalidPaddingException(StringTable.Get(-1510039776));
		}

		return count;
	}
}
