/// <summary>
/// Holds an integer bit set and combines it with other sets by reading their bits through ToMask
/// and fzk; IsAll is true only when the bits exactly equal those of All.
/// </summary>
internal sealed class BitFlags
{
    int bit;

    internal BitFlags(int i)
    {
        bit = i;
    }

    internal static readonly BitFlags All = new BitFlags(33023);

    internal void Union(BitFlags i)
    {
        bit |= i.ToMask().fzk();
    }

    internal bool IsAll()
    {
        return bit == All.bit;
    }

    internal BitFlags Intersect(BitFlags i)
    {
        // Unlike Union, which changes this instance, Intersect returns a new instance and leaves
        // both inputs unchanged.
        BitFlags result = new BitFlags(0);
        result.Union(new BitFlags(bit & i.ToMask().fzk()));
        return result;
    }

    internal bool Overlaps(BitFlags i)
    {
        int mask = i.ToMask().fzk();
        return (bit | mask ^ bit) != 0;
    }

    public aar ToMask()
    {
        return new aar(bit);
    }
}
