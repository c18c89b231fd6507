/// <summary>
/// A padder that fills the rest of a block with the complement of the
/// last bit of the data.
/// </summary>
internal sealed class TbcPadding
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
        get { return StringTable.Get(-1510039936); }
    }

    public int AddPadding(
        byte[]	input,
		int		off)
	{
		int count = input.Length - off;

		byte code;
		// The fill is the complement of the last data bit: 0xff after an even byte, 0x00 after an
		// odd one. With no data in the block, the block's own last byte decides.
		if (off > 0)
		{
			code = (byte)(
				(input[off - 1] & 1) == 0
					? 0xff
					: 0x00);
		}
		else
		{
			code = (byte)(
				(input[input.Length - 1] & 1) == 0
					? 0xff
					: 0x00);
		}

		while (off < input.Length)
		{
			input[off] = code;
			++off;
		}

		return count;
	}

    /// <summary>
    /// Return the number of pad bytes present in the block.
    /// </summary>
    public int PadCount(
        byte[]	input)
	{
		// Counts the run of bytes equal to the final byte. By construction the last data byte
		// never equals the fill, so the run stops at the data.
		byte code = input[input.Length - 1];
		int index = input.Length - 1;
		while (index > 0 && input[index - 1] == code)
		{
			index--;
		}
		return input.Length - index;
	}
}
