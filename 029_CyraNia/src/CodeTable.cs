/// <summary>
/// Holds an owner stage with its size, style, kind, hidden and locked flags and text; only the text
/// can change, through the internal SetText. ToString shows the text for kind 65 and otherwise the
/// owner.
/// </summary>
internal sealed class CodeTable
{
	private ProcessingStage owner;
	private short width;
	private short height;
	private StyleInfo style;
	private short kind;
	private bool isHidden;
	private bool isLocked;
	private string text;

	public CodeTable(ProcessingStage owner, short width, short height, StyleInfo style, short kind, bool isHidden, bool isLocked, string text)
	{
		this.owner=owner;
		this.width=width;
		this.height=height;
		this.style=style;
		this.kind=kind;
		this.isHidden=isHidden;
		this.isLocked=isLocked;
		this.text=text;
	}

	public override string ToString()
	{
		// Kind 65 with text "" or any other kind falls back to the owner's string; kind 65 with
		// text "A" gives "A".
		if(kind==65 && text.Length!=0)
			return text;

		return owner.ToString();
	}

	public ProcessingStage GetOwner()
	{
		return owner;
	}

	public short GetWidth()
	{
		return width;
	}

	public short GetHeight()
	{
		return height;
	}

	public StyleInfo GetStyle()
	{
		return style;
	}

	public short GetKind()
	{
		return kind;
	}

	public bool GetIsHidden()
	{
		return isHidden;
	}

	public bool GetIsLocked()
	{
		return isLocked;
	}

	public string GetText()
	{
		return text;
	}

	internal void SetText(string text)
	{
		this.text=text;
	}
}
