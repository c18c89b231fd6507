/*
 * Writes data to an output stream and counts the bytes against the limit Level from StreamCodec,
 * cutting writes short once that limit is reached. One Process overload can wrap data in a 6-byte
 * header, whose last two bytes carry a 16-bit sequence number, and a 2-byte trailer. The other
 * writes raw data and moves counts from PendingCount to CompletedCount when a unit ends. Reset
 * writes two final bytes and closes the stream, so it has to be the last call.
 */
using System.IO;
using CyraNia.Utilities;
#pragma warning disable 1434, 1435, 1718, 1720, 1721, 1722, 1723, 1724, 1734, 1735, 1720, 1721, 1722, 1723, 1724, 1793, 1794

internal sealed class StreamBlockWriter : StreamCodec
{
	private Stream Output;

	internal int BytesWritten;

	internal byte[] HeaderBuffer;

	internal byte[] TrailerBytes;

	internal int SequenceCounter;

	private int CompletedCount;

	private int PendingCount;

	public static int DefaultBufferSize = 1024;

	public StreamBlockWriter(FileInfo h, int w) : base(w)
	{
		Output = new BufferedStream(new FileStream(h.FullName, FileMode.Create), DefaultBufferSize);
		InitializeMarkers();
	}

	public StreamBlockWriter(string h, int w) : base(w)
	{
		Output = new BufferedStream(new FileStream(h, FileMode.Create), DefaultBufferSize);
		InitializeMarkers();
	}

	public StreamBlockWriter(Stream h, int w) : base(w)
	{
		Output = h;
		InitializeMarkers();
	}

	public override int Process()
	{
		// Gives the bytes still allowed; the value turns negative once BytesWritten passes Level,
		// and GetSize then returns Level instead.
		return Level - BytesWritten;
	}

	public override int GetSize()
	{
		if (Process() >= 0)
		{
			return BytesWritten;
		}
		return Level;
	}

	public override int GetCount()
	{
		return CompletedCount;
	}

	public override int Process(byte[] h, int w, bool @as, bool by, bool @do)
	{
		// The size counts 6 header bytes and 2 trailer bytes when requested. When @as is true
		// nothing is written and this full size is returned; otherwise at most the bytes left under
		// Level are written, counted and returned.
		int num = w + (by ? 6 : 0) + (@do ? 2 : 0);
		if (!@as)
		{
			if (Process() < num)
			{
				num = Process();
			}
			if (num > 0)
			{
				if (by)
				{
					// The sequence number is stored high byte first and wraps to 0 after 65535.
					HeaderBuffer[4] = (byte)(SequenceCounter >> 8);
					HeaderBuffer[5] = (byte)SequenceCounter;
					Output.Write(HeaderBuffer, 0, System.Math.Min(6, num));
					SequenceCounter++;
					if (SequenceCounter > 65535)
					{
						SequenceCounter = 0;
					}
				}
				// When the write is cut short, the header is filled first, then the data, then as
				// much of the trailer as fits.
				Output.Write(h, 0, System.Math.Max(0, System.Math.Min(w, num - (by ? 6 : 0))));
				BytesWritten += num;
				if (@do)
				{
					Output.Write(TrailerBytes, 0, System.Math.Max(0, num - w - (by ? 6 : 0)));
				}
				PendingCount += num;
			}
		}
		return num;
	}

	public override int Process(byte[] h, int w, bool @as, bool by, int @do)
	{
		int num = w;
		if (!@as)
		{
			num = w;
			if (Process() < num)
			{
				num = Process();
			}
			if (w > 0)
			{
				Output.Write(h, 0, num);
			}
			BytesWritten += num;
			if (by)
			{
				// Ending a unit moves the pending bytes plus @do into CompletedCount and starts
				// the new pending count at num minus @do: pending 10, num 8 and @do 3 give 13 more
				// completed and 5 pending.
				CompletedCount += PendingCount + @do;
				PendingCount = num - @do;
			}
			else
			{
				PendingCount += num;
			}
		}
		return num;
	}

	public override void Reset()
	{
		Output.WriteByte((byte)ArrayConverter.ArithmeticShift(-39, 8));
		Output.WriteByte((byte)217);
		BytesWritten += 2;
		// Output is closed even when the caller passed the stream in.
		Output.Close();
	}

	public override void Process(ProgressSink h)
	{
		BytesWritten += h.__nbd96b3e32ecf5a92da44450e();
		h.__n7209c8435f99149918773eb5(Output);
		// Headers written after this call number from 0 again.
		SequenceCounter = 0;
		PendingCount += h.__nbd96b3e32ecf5a92da44450e();
	}

	private void InitializeMarkers()
	{
		HeaderBuffer = new byte[6];
		HeaderBuffer[0] = 255;
		HeaderBuffer[1] = (byte)ArrayConverter.ToLong(-111L);
		HeaderBuffer[2] = 0;
		HeaderBuffer[3] = 4;
		TrailerBytes = new byte[2];
		TrailerBytes[0] = 255;
		TrailerBytes[1] = (byte)ArrayConverter.ToLong(-110L);
	}
}
