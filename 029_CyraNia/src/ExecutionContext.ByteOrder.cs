/*
 * Static in-place byte-order helpers and bulk copies between byte and numeric arrays. Each
 * FromStart variant calls its offset counterpart with offset 0. Offsets into byte arrays are in
 * bytes and offsets into numeric arrays are in elements. The raw copies use Buffer.BlockCopy, so
 * numeric values take the machine's byte order.
 */
using System;
using CyraNia.Utilities;

internal sealed partial class ExecutionContext : IDisposable
{
	public static void SwapOuterBytesFromStart(byte[] data, int count)
	{
		SwapOuterBytes(data, 0, count);
	}

	/// <summary>
	/// count is the number of 3-byte groups, and the first and third byte of each group swap
	/// places, so 1, 2, 3, 4, 5, 6 with count 2 becomes 3, 2, 1, 6, 5, 4.
	/// </summary>
	public static void SwapOuterBytes(byte[] data, int offset, int count)
	{
		while (count-- > 0)
		{
			byte b = data[offset + 2];
			data[offset + 2] = data[offset];
			data[offset] = b;
			offset += 3;
		}
	}

	public static void ReverseWordBytesFromStart(int[] values, int count)
	{
		ReverseWordBytes(values, 0, count);
	}

	/// <summary>
	/// Splits each int into its four bytes, swaps the outer pair and the inner pair, then
	/// reassembles the int, so 0x11223344 becomes 0x44332211.
	/// </summary>
	public static void ReverseWordBytes(int[] values, int offset, int count)
	{
		byte[] bytes = new byte[4];
		while (count-- > 0)
		{
			bytes[0] = (byte)values[offset];
			bytes[1] = (byte)(values[offset] >> 8);
			bytes[2] = (byte)(values[offset] >> 16);
			bytes[3] = (byte)(values[offset] >> 24);
			byte b = bytes[3];
			bytes[3] = bytes[0];
			bytes[0] = b;
			b = bytes[2];
			bytes[2] = bytes[1];
			bytes[1] = b;
			values[offset] = bytes[0] & 0xFF;
			values[offset] += (bytes[1] & 0xFF) << 8;
			values[offset] += (bytes[2] & 0xFF) << 16;
			values[offset] += bytes[3] << 24;
			offset++;
		}
	}

	public static void ReverseDoubleBytesFromStart(double[] values, int count)
	{
		ReverseDoubleBytes(values, 0, count);
	}

	/// <summary>
	/// Copies the doubles out as two ints each and reverses the bytes inside every int. It then
	/// swaps each int pair, which reverses all eight bytes of every double, and copies the result
	/// back in place.
	/// </summary>
	public static void ReverseDoubleBytes(double[] values, int offset, int count)
	{
		int[] words = new int[count * 8 / 4];
		System.Buffer.BlockCopy(values, offset * 8, words, 0, words.Length * 4);
		ReverseWordBytesFromStart(words, words.Length);
		int i = 0;
		while (count-- > 0)
		{
			int word = words[i];
			words[i] = words[i + 1];
			words[i + 1] = word;
			i += 2;
		}
		System.Buffer.BlockCopy(words, 0, values, offset * 8, words.Length * 4);
	}

	public static void SubstituteBytesFromStart(byte[] data, int count)
	{
		SubstituteBytes(data, 0, count);
	}

	public static void SubstituteBytes(byte[] data, int offset, int count)
	{
		// The main loop handles eight bytes per pass only while more than eight remain; the tail
		// loop maps the rest, including a final block of exactly eight.
		while (count > 8)
		{
			data[offset] = PrimaryTable[data[offset]];
			data[offset + 1] = PrimaryTable[data[offset + 1]];
			data[offset + 2] = PrimaryTable[data[offset + 2]];
			data[offset + 3] = PrimaryTable[data[offset + 3]];
			data[offset + 4] = PrimaryTable[data[offset + 4]];
			data[offset + 5] = PrimaryTable[data[offset + 5]];
			data[offset + 6] = PrimaryTable[data[offset + 6]];
			data[offset + 7] = PrimaryTable[data[offset + 7]];
			offset += 8;
			count -= 8;
		}
		while (count-- > 0)
		{
			data[offset] = PrimaryTable[data[offset]];
			offset++;
		}
	}

	public static byte[] SelectTable(bool primary)
	{
		if (!primary)
		{
			return AlternateTable;
		}
		return PrimaryTable;
	}

	/// <summary>
	/// length is in bytes, and any remainder below four is ignored, so length 10 yields two ints.
	/// </summary>
	public static int[] ReadInt32s(byte[] data, int offset, int length)
	{
		int count = length / 4;
		int[] result = new int[count];
		System.Buffer.BlockCopy(data, offset, result, 0, count * 4);
		return result;
	}

	public static void CopyInt32sToBytes(int[] source, int sourceIndex, int count, byte[] destination, int destinationOffset)
	{
		System.Buffer.BlockCopy(source, sourceIndex * 4, destination, destinationOffset, count * 4);
	}

	public static short[] ReadInt16s(byte[] data, int offset, int length)
	{
		int count = length / 2;
		short[] result = new short[count];
		System.Buffer.BlockCopy(data, offset, result, 0, count * 2);
		return result;
	}

	public static void CopyInt16sToBytes(short[] source, int sourceIndex, int count, byte[] destination, int destinationOffset)
	{
		System.Buffer.BlockCopy(source, sourceIndex * 2, destination, destinationOffset, count * 2);
	}

	private sealed class Node
	{
		public Node Next;

		public object Payload;

		public string Label;
	}

	private sealed class Holder
	{
		public Holder Parent;

		public ValueValidator Source;
	}

	public delegate void OutputSink(byte[] buffer, int offset, int[] values, int index, int count, int stride);

	public delegate void CompletionHandler(ExecutionContext context);
}
