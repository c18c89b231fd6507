/*
 * Splits a dotted name into segments, one per ReadSegment call, until the final segment sets
 * position to -1 so HasMore turns false.
 */
using System;

internal sealed class DottedNameReader
{
	private string name;

	private int position;

	public bool HasMore()
	{
		return position != -1;
	}

	public string ReadSegment()
	{
		if (position == -1)
		{
			return null;
		}
		int num = name.IndexOf('.', position);
		if (num == -1)
		{
			string result = name.Substring(position);
			position = -1;
			return result;
		}
		// For "a.b" this returns "a" and moves position to 2; adjacent or trailing dots yield
		// empty segments.
		string result2 = name.Substring(position, num - position);
		position = num + 1;
		return result2;
	}

	public DottedNameReader(string dottedName)
	{
		name = dottedName;
	}
}
