using System;

/**
* A wrapper class that allows block ciphers to be used to process data in
* a piecemeal fashion with padding. This class
* outputs a block only when the buffer is full and more data is being added,
* or on a doFinal (unless the current block in the buffer is a pad block).
*/
internal sealed class Engine
	: BufferedBlockCipher
{
	/// <summary>
	/// The padder fills the tail of a buffered block on encryption and reports the pad length on
	/// decryption.
	/// </summary>
	private readonly ITextDecoder		padding;

	/**
	* Create a buffered block cipher with the desired padding.
	*
	* @param cipher the underlying block cipher this buffering object wraps.
	* @param padding the padding type.
	*/
	public Engine(
		BlockCipher	cipher,
		ITextDecoder	padding)
	{
		// The buffer holds exactly one block of the wrapped cipher, and padding always works on a
		// whole block of that size.
		this.cipher = cipher;
		this.padding = padding;
		this.buf = new byte[cipher.GetBlockSize()];
		this.bufOff = 0;
	}

	/**
	* initialise the cipher.
	*
	* @param forEncryption if true the cipher is initialised for
	*  encryption, if false for decryption.
	* @param param the key and other data required by the cipher.
	*/
	public override void Init(
		bool            forEncryption,
		ByteStream  parameters)
	{
		this.forEncryption = forEncryption;

		BuildOptions random = null;
		// A CipherTransform2 carries a random source for the padder alongside the cipher's own
		// parameters. It is unwrapped so the cipher sees only the inner parameters. Any other
		// parameters give the padder null.
		if (parameters is CipherTransform2)
		{
			CipherTransform2 p = (CipherTransform2)parameters;
			random = p.GetRandom();
			parameters = p.GetParameters();
		}

		// Clears any bytes buffered from earlier use before the padder and cipher are set up
		// again.
		Reset();
		padding.Init(random);
		cipher.Init(forEncryption, parameters);
	}

	/**
	* return the minimum size of the output buffer required for an update 
	* plus a doFinal with an input of len bytes.
	*
	* @param len the length of the input.
	* @return the space required to accommodate a call to update and doFinal
	* with len bytes of input.
	*/
	public override int GetOutputSize(
		int length)
	{
		// Encryption always adds padding, so an aligned total still needs one more block. With
		// 16-byte blocks, 32 bytes give 48, and 20 bytes round up to 32.
		int total = length + bufOff;
		int leftOver = total % buf.Length;

		if (leftOver == 0)
		{
			if (forEncryption)
			{
				return total + buf.Length;
			}

			return total;
		}

		return total - leftOver + buf.Length;
	}

	/**
	* return the size of the output buffer required for an update
	* with an input of len bytes.
	*
	* @param len the length of the input.
	* @return the space required to accommodate a call to update
	* with len bytes of input.
	*/
	public override int GetUpdateOutputSize(
		int length)
	{
		// The last full block is held back for DoFinal. With 16-byte blocks, an aligned total of
		// 32 yields only 16 now, and 20 also yields 16.
		int total = length + bufOff;
		int leftOver = total % buf.Length;

		if (leftOver == 0)
		{
			return total - buf.Length;
		}

		return total - leftOver;
	}

	/**
	* process a single byte, producing an output block if necessary.
	*
	* @param in the input byte.
	* @param out the space for any output that might be produced.
	* @param outOff the offset from which the output will be copied.
	* @return the number of output bytes copied to out.
	*/
	public override int ProcessByte(
		byte	input,
		byte[]	output,
		int		outOffset)
	{
		int resultLen = 0;

		// A full buffer is flushed only when another byte arrives, so the final block stays
		// buffered for DoFinal to pad or unpad.
		if (bufOff == buf.Length)
		{
			resultLen = cipher.ProcessBlock(buf, 0, output, outOffset);
			bufOff = 0;
		}

		buf[bufOff++] = input;

		return resultLen;
	}

	/**
	* process an array of bytes, producing output if necessary.
	*
	* @param in the input byte array.
	* @param inOff the offset at which the input data starts.
	* @param len the number of bytes to be copied out of the input array.
	* @param out the space for any output that might be produced.
	* @param outOff the offset from which the output will be copied.
	* @return the number of output bytes copied to out.
	* @exception DataLengthException if there isn't enough space in out.
	*/
	public override int ProcessBytes(
		byte[]	input,
		int		inOff,
		int		length,
		byte[]	output,
		int		outOff)
	{
		if (length < 0)
		{
			throw new ArgumentException(StringTable.Get(-1510015049));
		}

		int blockSize = GetBlockSize();
		int outLength = GetUpdateOutputSize(length);

		if (outLength > 0)
		{
			if ((outOff + outLength) > output.Length)
			{
				throw new DataLengthException(StringTable.Get(-1510015083));
			}
		}

		int resultLen = 0;
		int gapLen = buf.Length - bufOff;

		// Strictly greater: input that exactly fills the gap stays buffered instead of being
		// processed.
		if (length > gapLen)
		{
			Array.Copy(input, inOff, buf, bufOff, gapLen);

			resultLen += cipher.ProcessBlock(buf, 0, output, outOff);
			bufOff = 0;
			length -= gapLen;
			inOff += gapLen;

			// Strictly greater again, so the last whole block of input is copied into the buffer
			// rather than processed here.
			while (length > buf.Length)
			{
				resultLen += cipher.ProcessBlock(input, inOff, output, outOff + resultLen);

				length -= blockSize;
				inOff += blockSize;
			}
		}

		Array.Copy(input, inOff, buf, bufOff, length);
		bufOff += length;

		return resultLen;
	}

	/**
	* Process the last block in the buffer.
	*
	* @param out the array the block currently being held is copied into.
	* @param outOff the offset at which the copying starts.
	* @return the number of output bytes copied to out.
	* @exception DataLengthException if there is insufficient space in out for
	* the output, or the input is not block size aligned and should be.
	* @exception InvalidPaddingException if padding is expected and not found.
	*/
	public override int DoFinal(
		byte[]	output,
		int		outOff)
	{
		int blockSize = cipher.GetBlockSize();
		int resultLen = 0;

		if (forEncryption)
		{
			// A full buffer is emitted first and the padding goes into a fresh block, so output
			// must have room for two blocks.
			if (bufOff == blockSize)
			{
				if ((outOff + 2 * blockSize) > output.Length)
				{
					Reset();

					throw new DataLengthException(StringTable.Get(-1510015083));
				}

				resultLen = cipher.ProcessBlock(buf, 0, output, outOff);
				bufOff = 0;
			}

			// Padding fills from bufOff to the end of the block. When bufOff is zero the whole
			// block is padding.
			padding.AddPadding(buf, bufOff);
			resultLen += cipher.ProcessBlock(buf, 0, output, outOff + resultLen);

			Reset();
		}
		else
		{
			if (bufOff == blockSize)
			{
				// Decrypts in place so the padding can be inspected before anything is copied out.
				resultLen = cipher.ProcessBlock(buf, 0, buf, 0);
				bufOff = 0;
			}
			else
			{
				// Decryption input must be a whole number of blocks. A partial final block is
				// rejected.
				Reset();

				throw new DataLengthException(StringTable.Get(-1510039682));
			}

			try
			{
				// PadCount may throw on malformed padding. The finally block resets state either
				// way.
				resultLen -= padding.PadCount(buf);
				Array.Copy(buf, 0, output, outOff, resultLen);
			}
			finally
			{
				Reset();
			}
		}

		return resultLen;
	}
}
