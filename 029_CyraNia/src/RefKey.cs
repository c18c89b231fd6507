/*
 * Key types that compare by value: RefKey matches on its KeyValue plus the base FlagEquals check,
 * and ExtendedRefKey also requires equal BigNumber items; hashes XOR the fields into the base
 * hash.
 */
using System;

internal class RefKey : BuildRequest
{
    private readonly KeyValue key;

    protected RefKey(bool alphaPure, KeyValue placement) : base(alphaPure)
    {
        this.key = placement;
    }

    public KeyValue GetKey()
    {
        var x = this;
        return x.key;
    }

    public override bool Equals(object obj)
    {
        if (obj == this)
            return true;

        var z = obj as RefKey;
        if (z == null)
            return false;

        return KeysEqual(z);
    }

    /// <summary>
    /// Object.Equals treats two null keys as equal before the base flag comparison runs.
    /// </summary>
    protected bool KeysEqual(RefKey z)
    {
        var y = this;

        if (!Object.Equals(y.key, z.key))
            return false;

        return FlagEquals(z);
    }

    public override int GetHashCode()
    {
        var hash = base.GetHashCode();

        // A null key leaves the base hash unchanged, consistent with null keys comparing equal.
        if (this.key != null)
            hash ^= this.key.GetHashCode();

        return hash;
    }
}

internal sealed class ExtendedRefKey : RefKey
{
    private readonly BigNumber item;

    public ExtendedRefKey(BigNumber data, KeyValue placement)
            : base(true, placement)
    {
        // Equals and GetHashCode dereference item unchecked, so it must be non-null here.
        if (data == null)
            throw new ArgumentNullException("data");

        this.item = data;
    }

    public BigNumber GetItem()
    {
        var x = this;
        return x.item;
    }

    public override bool Equals(object obj)
    {
        if (obj == this)
            return true;

        var z = obj as ExtendedRefKey;
        if (z == null)
            return false;

        return ItemsEqual(z);
    }

    /// <summary>
    /// Items are compared first, then the RefKey key and flag checks decide.
    /// </summary>
    protected bool ItemsEqual(ExtendedRefKey z)
    {
        var y = z;
        if (!y.item.Equals(this.item))
            return false;

        return KeysEqual(z);
    }

    public override int GetHashCode()
    {
        var x = this;

        return x.item.GetHashCode() ^ base.GetHashCode();
    }
}
