using System.Drawing;

/// <summary>
/// Holds a character together with its text, location, size and index.
/// </summary>
internal sealed class TextMarker
{
    /// <summary>
    /// A plain holder with no validation. The text may be null, and the fields are independent of
    /// one another.
    /// </summary>
    private char character;
    private string text;
    private Point location;
    /// <summary>
    /// The size is fractional while the location is whole pixels, so callers round or truncate any
    /// measured position before storing it.
    /// </summary>
    private SizeF size;
    private int index;

    /// <summary>
    /// Gets the character.
    /// </summary>
    public char GetMarker()
    {
        return this.character;
    }

    /// <summary>
    /// Sets the character.
    /// </summary>
    public void SetMarker(char value)
    {
        this.character = value;
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    public string GetText()
    {
        return this.text;
    }

    /// <summary>
    /// Sets the text.
    /// </summary>
    public void SetText(string value)
    {
        this.text = value;
    }

    /// <summary>
    /// Gets the location.
    /// </summary>
    public Point GetLocation()
    {
        return this.location;
    }

    /// <summary>
    /// Sets the location.
    /// </summary>
    public void SetLocation(Point value)
    {
        this.location = value;
    }

    /// <summary>
    /// Gets the size.
    /// </summary>
    public SizeF GetSize()
    {
        return this.size;
    }

    /// <summary>
    /// Sets the size.
    /// </summary>
    public void SetSize(SizeF value)
    {
        this.size = value;
    }

    /// <summary>
    /// Gets the index.
    /// </summary>
    public int GetIndex()
    {
        return this.index;
    }

    /// <summary>
    /// Sets the index.
    /// </summary>
    public void SetIndex(int value)
    {
        this.index = value;
    }
}
