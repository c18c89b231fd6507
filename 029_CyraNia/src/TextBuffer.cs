/*
 * Keeps text in a StringBuilder and returns it whole; the base gets 0 and the name.
 */
using System.Text;

internal sealed class TextBuffer : TextSourceBase
{
	private StringBuilder buffer;

	public TextBuffer(string text, string name) : base(0, name)
	{
		this.buffer = new StringBuilder(text);
	}

	public override string GetText()
	{
		return this.buffer.ToString();
	}
}
