/*
 * Converts between bytes and strings, either one char per byte with codes 0 to 255, or as UTF-8.
 */
using System;

internal sealed class ByteStringConverter2
{
	
	public static System.String BytesToString(byte[] h)
	{
		char[] w = new char[h.Length];
		for (int i = 0; i < w.Length; i++)
		{
			w[i] = System.Convert.ToChar(h[i]);
		}
		return new System.String(w);
	}
	
	public static byte[] StringToBytes(System.String h)
	{
		byte[] w = new byte[h.Length];
		for (int i = 0; i < w.Length; i++)
		{
			// Convert.ToByte throws OverflowException for any char above 255, so this direction
			// only accepts text in that range.
			w[i] = (byte) System.Convert.ToByte(h[i]);
		}
		return w;
	}
	
	public static System.String DecodeUtf8(byte[] h)
	{
		return System.Text.Encoding.UTF8.GetString(h, 0, h.Length);
	}
	
	public static byte[] EncodeUtf8(System.String h)
	{
		return System.Text.Encoding.UTF8.GetBytes(h);
	}
	
	public static byte[] CharsToUtf8Bytes(char[] h)
	{
		return System.Text.Encoding.UTF8.GetBytes(h);
	}
}
