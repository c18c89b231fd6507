using System;
using System.Text;

/**
 * a value with a name and an optional kind.
 */
internal sealed class NamedValue
{
	public string Name;
	public string Value;
	public string Kind;

	/**
	 * Constructor from a name, a value and a kind
	 */
	internal NamedValue(
		string name,
		string value,
		string kind)
	{
		this.Name = name;
		this.Value = value;
		this.Kind = kind;
    }

	/**
	 * Constructor from a name only
	 */
	internal NamedValue(
		string name)
	{
		this.Name = name;
		this.Value = null;
        this.Kind = null;
	}

	public override string ToString()
	{
        // A bare name equal to the string SegmentedString uses between segments prints as that
        // string alone. Everything else prints in the braced form.
        if (Value == null && Kind == null && Name != null)
        {
            if (Name.Equals(StringTable.Get(-1510099716)))
            {
                return StringTable.Get(-1510099716);
            }
        }

        // A null Kind or Value appends nothing, but the separators around it are still written.
        StringBuilder builder = new StringBuilder(StringTable.Get(-1510148045));
        builder.Append(Name);
        builder.Append(StringTable.Get(-1510148053));
        builder.Append(Kind);
        builder.Append(StringTable.Get(-1510148053));
        builder.Append(Value);
        builder.Append('}');
        return builder.ToString();
    }
}
