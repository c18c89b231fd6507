/*
 * Builds a 256-entry lookup table once, when the type is initialized, mapping each character code
 * below 256 to its output text. EscapeString then walks a string one character at a time, using
 * the table for codes under 256 and building a numeric form for higher codes. The class also
 * formats a color as hex digits and maps small codes to StringTable strings.
 */
using System;
using System.Text;

internal sealed class StringEscaper
{
	/// <summary>
	/// Indexed by character code 0–255, filled only by the static constructor and read by
	/// EscapeString.
	/// </summary>
	private static string[] escapeTable;

	static StringEscaper()
	{
		StringEscaper.escapeTable = new string[256];
		for (int i = 0; i < 10; i++)
		{
			StringEscaper.escapeTable[i] = StringTable.GetString(-1510208827) + i.ToString() + StringTable.GetString(-1510207337);
		}
		for (int j = 10; j < 32; j++)
		{
			StringEscaper.escapeTable[j] = StringTable.GetString(-1510208784) + j.ToString() + StringTable.GetString(-1510207337);
		}
		for (int k = 32; k < 128; k++)
		{
			StringEscaper.escapeTable[k] = ((char)k).ToString();
		}
		// These assignments run after the range loops and replace the generic entries for these
		// codes; placed before the loops, they would be overwritten.
		StringEscaper.escapeTable[9] = StringTable.GetString(-1510208786);
		StringEscaper.escapeTable[10] = StringTable.GetString(-1510208794);
		StringEscaper.escapeTable[34] = StringTable.GetString(-1510209008);
		StringEscaper.escapeTable[38] = StringTable.GetString(-1510209011);
		StringEscaper.escapeTable[60] = StringTable.GetString(-1510208967);
		StringEscaper.escapeTable[62] = StringTable.GetString(-1510208972);
		for (int l = 128; l < 256; l++)
		{
			StringEscaper.escapeTable[l] = StringTable.GetString(-1510208989) + l.ToString() + StringTable.GetString(-1510207337);
		}
	}

	public static string EscapeString(string h)
	{
		int length = h.Length;
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < length; i++)
		{
			char c = h[i];
			// Only codes 0–255 have table entries; any higher code gets a prefix, its decimal
			// value and ';'.
			if (c < '\u0100')
			{
				stringBuilder.Append(StringEscaper.escapeTable[(int)c]);
			}
			else
			{
				stringBuilder.Append(StringTable.GetString(-1510208989)).Append((int)c).Append(';');
			}
		}
		return stringBuilder.ToString();
	}

	public static string FormatHexColor(RgbColor h)
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable.GetString(-1510106424));
		// Convert.ToString in base 16 gives a single lowercase digit below 16, so padding keeps
		// each channel two digits wide: red 10 becomes "0a".
		if (h.GetRed() < 16)
		{
			stringBuilder.Append('0');
		}
		stringBuilder.Append(Convert.ToString(h.GetRed(), 16));
		if (h.GetGreen() < 16)
		{
			stringBuilder.Append('0');
		}
		stringBuilder.Append(Convert.ToString(h.GetGreen(), 16));
		if (h.GetBlue() < 16)
		{
			stringBuilder.Append('0');
		}
		stringBuilder.Append(Convert.ToString(h.GetBlue(), 16));
		return stringBuilder.ToString();
	}

	public static string DescribeCode(int h)
	{
		switch (h)
		{
		case 0:
			return StringTable.GetString(-1510094692);
		case 1:
			return StringTable.GetString(-1510206033);
		case 2:
			return StringTable.GetString(-1510094709);
		// Codes 3 and 8 share one string; codes outside 0–8 return an empty string.
		case 3:
		case 8:
			return StringTable.GetString(-1510205992);
		case 4:
			return StringTable.GetString(-1510094475);
		case 5:
			return StringTable.GetString(-1510205957);
		case 6:
			return StringTable.GetString(-1510094493);
		case 7:
			return StringTable.GetString(-1510205964);
		default:
			return string.Empty;
		}
	}
}
