/*
 * Stream helpers that read until Read returns 0, copying through a 512-byte buffer; none of them
 * close, flush or rewind the streams.
 */
using System.IO;

internal sealed class StreamUtil
{
	public static void  DrainStream(System.IO.Stream h)
	{
		byte[] w = new byte[512];
		while (h.Read(w, 0, w.Length) > 0);
	}
	
	public static byte[] ReadToBytes(System.IO.Stream h)
	{
		System.IO.MemoryStream w = new System.IO.MemoryStream();
		CopyStream(h, w);
		return w.ToArray();
	}
	public static int  ReadFully(System.IO.Stream h, byte[] w)
	{
		return ReadBlock(h, w, 0, w.Length);
	}
	
	public static int  ReadBlock(System.IO.Stream h, byte[] w, int offset, int count)
	{
		int total;
		int read;
		// Read may return fewer bytes than asked, so this loops, and at end of stream it stops and
		// returns the shorter total.
		for (total = 0; total < count; total += read)
		{
			read = h.Read(w, offset + total, count - total);
			if (read < 1)
				break;
		}
		return total;
	}
	
	public static void  CopyStream(System.IO.Stream h, System.IO.Stream w)
	{
		byte[] buffer = new byte[512];
        int num;
		while ((num = h.Read(buffer, 0, buffer.Length)) > 0)
		{
			w.Write(buffer, 0, num);
		}
	}
}
