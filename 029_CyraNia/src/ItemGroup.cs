/*
 * Keeps four wrapped values, built either from one shared ItemSource or from four given
 * BigNumbers, and passes them to a collector in a fixed order. Serialization defers to the base
 * class but returns null instead of throwing.
 */
using System;

internal sealed class ItemGroup : ItemBase2, IItemHolder
{
    private readonly ItemWrapper _first;
    private readonly ItemWrapper _second;
    private readonly ItemWrapper _third;
    private readonly ItemWrapper _fourth;

    public ItemGroup(ItemSource source)
    {
        // All four wrappers are built from the same source instance.
        _first = new ItemWrapper(source);
        _second = new ItemWrapper(source);
        _third = new ItemWrapper(source);
        _fourth = new ItemWrapper(source);
    }

    public ItemGroup(BigNumber first, BigNumber second, BigNumber third, BigNumber fourth)
    {
        _first = new ItemWrapper(first);
        _second = new ItemWrapper(second);
        _third = new ItemWrapper(third);
        _fourth = new ItemWrapper(fourth);
    }

    public string Label
    {
        get { return StringTable.fvc(-1510023313); }
    }

    /// <summary>
    /// Any exception from the base serialization becomes a null return, so callers must check for
    /// null.
    /// </summary>
    public override byte[] ToBytes()
    {
        try
        {
            return base.ToBytes();
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    public override void SetItems(ItemCollector collector)
    {
        // The collector receives first, second, third, fourth in this order.
        collector.utn(new ItemBase2[] { _first, _second, _third, _fourth });
    }

    public BigNumber GetThird()
    {
        return _third.hel();
    }

    public BigNumber GetFirst()
    {
        return _first.hel();
    }

    public BigNumber GetSecond()
    {
        return _second.hel();
    }

    public BigNumber GetFourth()
    {
        return _fourth.hel();
    }
}
