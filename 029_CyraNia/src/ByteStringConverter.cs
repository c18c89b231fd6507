/// <summary>
/// Converts text to bytes and back one for one: make keeps only the low eight bits of each char, so
/// only chars below 256 round-trip.
/// </summary>
internal sealed class ByteStringConverter : TextCodecBase
{
	private static byte[] make(string inputString)
	{
		byte[] bytes = new byte[inputString.Length];
		for (int i = 0; i != inputString.Length; i++)
		{
			bytes[i] = (byte) inputString[(i)];
		}
		return bytes;
	}
	
	public string ToText()
	{
		char[] chars = new char[bytes.Length];
		for (int i = 0; i != chars.Length; i++)
		{
			chars[i] = (char) (bytes[i] & 0xFF);
		}
		return new string(chars);
	}
}
