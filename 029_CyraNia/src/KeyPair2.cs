/*
 * Holds two BigNumber values on top of BuildRequest, which receives isPrivate; equality and
 * hashing combine both values with tid().
 */
using System;

#pragma warning disable 1591

internal class KeyPair2 : BuildRequest
{
    private readonly BigNumber first;
    private readonly BigNumber second;

    public KeyPair2(bool isPrivate, BigNumber first, BigNumber second)
        : base(isPrivate)
    {
        this.first = first;
        this.second = second;
    }

    public BigNumber GetFirst()
    {
        KeyPair2 v = this;
        return v.first;
    }

    public BigNumber GetSecond()
    {
        KeyPair2 v = this;
        return v.second;
    }

    /// <summary>
    /// Any KeyPair2, including a subclass instance, matches when tid() and both values are equal;
    /// fields added by a subclass are not compared here.
    /// </summary>
    public override bool Equals(object obj)
    {
        KeyPair2 v = obj as KeyPair2;
        if (v == null)
        {
            return false;
        }
        return v.tid() == tid() && v.GetFirst().Equals(first) && v.GetSecond().Equals(second);
    }

    public override int GetHashCode()
    {
        return first.GetHashCode() ^ second.GetHashCode() ^ tid().GetHashCode();
    }
}
