/// <summary>
/// A padder that fills the rest of a block with zero bytes.
/// </summary>
internal sealed class ZeroPadding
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
    /// <returns>
    /// The padding name,
    /// </returns>
    public string PaddingName
    {
        get { return StringTable.Get(-1510039894); }
    }

    /// <summary>
    /// Add the pad bytes to the passed in block, returning the
    /// number of bytes added.
    /// </summary>
    public int AddPadding(
        byte[]	input,
		int		inputOffset)
	{
		int count = input.Length - inputOffset;

		while (inputOffset < input.Length)
		{
			input[inputOffset] = 0;

			++inputOffset;
		}

		return count;
	}

	/// <summary>
	/// Return the number of pad bytes present in the block.
    /// </summary>
    public int PadCount(
        byte[]	input)
	{
		// Every trailing zero byte counts as padding, including zero bytes at the end of the data.
		// An all-zero block counts entirely as padding.
		int count = input.Length;

		for (; count > 0; --count)
		{
			if (input[count - 1] != 0)
				break;
		}

		return input.Length - count;
	}
}
