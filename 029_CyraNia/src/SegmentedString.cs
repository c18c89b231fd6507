using System.Text;

/// <summary>A string together with the offsets at which
/// it is split.</summary>
internal sealed class SegmentedString
{
	/// <summary>
	/// Offsets into text. The Substring calls need them ascending and no greater than the text
	/// length.
	/// </summary>
	private int[] boundaries;
	private string text;
	private int count;

	/// <summary>Returns the number of boundaries.</summary>
	/// <return> the number of boundaries</return>
	public int Count()
	{
		return count;
	}

	/// <return> the text from the start up to the given boundary
	/// </return>
	public string GetPrefix(int index)
	{
		// index selects a boundary, not a character offset.
		return text.Substring(0, boundaries[index]);
	}

	/// <return> the text from the given boundary to the end
	/// </return>
	public string GetSuffix(int index)
	{
		return text.Substring(boundaries[index]);
	}

	/// <summary>
	/// Returns the boundary offsets.
	/// </summary>
	public int[] GetBoundaries()
	{
		// Returns the internal array itself, so changes made through it affect this object.
		return boundaries;
	}

	/// <summary>Returns the segments of the text, each followed
	/// by a separator, and then the rest of the text.</summary>
	public override string ToString()
	{
		StringBuilder builder = new StringBuilder();
		int start = 0;
		for (int i = 0; i < count; i++)
		{
			// Each segment runs from the previous boundary to this one and is followed by the
			// separator. The text after the last boundary is appended without one.
			builder.Append(text.Substring(start, boundaries[i] - start) + StringTable.Get(-1510099716));
			start = boundaries[i];
		}

		builder.Append(text.Substring(start));
		return builder.ToString();
	}

	/// <summary> Constructs a new segmented string.</summary>
	/// <param name="text">the whole text
	/// </param>
	/// <param name="boundaries">offsets at which the text is split
	/// </param>
	internal SegmentedString(string text, int[] boundaries)
	{
		this.text = text;
		this.boundaries = boundaries;
		// The count is fixed here from the array length.
		this.count = boundaries.Length;
    }
}
