/// <summary>
/// An entry is one of three kinds: a shape, a rectangle (hasBounds) or a range. isShape and
/// hasBounds are never both true, and the fields of the other kinds stay at their defaults.
/// </summary>
sealed class EdgeEntry
{
    public Shape shape; // content when the entry holds a shape

    public bool isShape; // true when the entry holds a shape
    public bool hasBounds; // true when the entry holds a rectangle
    /// <summary>
    /// Used by PolygonEdgeTable as an array index, so it must be non-negative.
    /// </summary>
    public int group; // group the entry belongs to

    public int left;
    public int top;
    /// <summary>
    /// Sizes, not end coordinates: the last covered column is left + width - 1.
    /// </summary>
    public int width;
    public int height;

    public int start;
    public int end;
    public int step;

    /// <summary>
    /// Construct a shape entry ( isShape=true )
    /// </summary>
    public EdgeEntry(int htype, Shape o)
    {
        this.isShape = true;
        hasBounds = false;
        this.group = htype;
        this.shape = o;
    }
    /// <summary>
    /// Construct a rectangle entry ( isShape=false )
    /// </summary>
    public EdgeEntry(int htype, int v1, int v2, int v3, int v4)
    {
        this.isShape = false;
        this.group = htype;
        this.left = v1;
        this.top = v2;
        this.width = v3;
        this.height = v4;
        hasBounds = true;
    }

    /// <summary>
    /// Construct a range entry ( isShape=false )
    /// </summary>
    public EdgeEntry(int heap, int v1, int v2, int v3)
    {
        this.isShape = false;
        this.group = heap;
        this.start = v1;
        this.end = v2;
        this.step = v3;
        hasBounds = false;
    }

    // text representation
    public override string ToString()
    {
        if (isShape == true)
        {
            // With no shape, only the prefix is returned, because concatenating null adds nothing.
            return StringTable.Lookup(-1510180903) + ((shape != null) ? shape.ToString() : null);
        }
        else
        {
            return hasBounds == true ? StringTable.Lookup(-1510180876) +
                                      group.ToString() + StringTable.Lookup(-1510181103) +
                                      left.ToString() + StringTable.Lookup(-1510181107) +
                                      top.ToString() + StringTable.Lookup(-1510181063) +
                                      width.ToString() + StringTable.Lookup(-1510181065) +
                                      height.ToString()
                                      : StringTable.Lookup(-1510181075) +
                                      group.ToString() + StringTable.Lookup(-1510181048) +
                                      start.ToString() + StringTable.Lookup(-1510181050) +
                                      end.ToString() + StringTable.Lookup(-1510180996) +
                                      step.ToString();
        }
    }
}
