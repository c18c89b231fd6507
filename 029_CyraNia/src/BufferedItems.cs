/// <summary>
/// Both constructors store the bit count as the only entry of a fresh segment-count list and set
/// m_6Module. The brush goes to the base with 1, or null in the one-argument form. Items always
/// report a fixed length of 16 and are not seekable.
/// </summary>
internal class BufferedItems : ItemBase
{
    public BufferedItems(int bitCount) : base((Brush)null, 1)
    {
        m_segmentCounts = new System.Collections.ArrayList();
        m_segmentCounts.Add((object)bitCount);
        m_6Module = true;
    }

    public BufferedItems(Brush brush, int bitCount) : base(brush, 1)
    {
        m_segmentCounts = new System.Collections.ArrayList();
        m_segmentCounts.Add((object)bitCount);
        m_6Module = true;
    }

    public override int FixedLength()
    {
        return 16;
    }

    public override bool IsSeekable()
    {
        return false;
    }
}
