/*
 * Extends KeyPair2 with six more BigNumber values and always passes true as the base flag;
 * equality and hashing cover all eight numbers.
 */
using System;

#pragma warning disable 1591

internal sealed class CompositeKey : KeyPair2
{
    private readonly BigNumber keyOne;
    private readonly BigNumber keyTwo;
    private readonly BigNumber keyThree;
    private readonly BigNumber keyFour;
    private readonly BigNumber keyFive;
    private readonly BigNumber keySix;

    /// <summary>
    /// Parameters interleave with the base pair: for (a, b, c, d, e, f, g, h), GetFirst is a,
    /// GetKeyOne b, GetSecond c, GetKeyTwo d, and keyThree to keySix take e to h.
    /// </summary>
    public CompositeKey(BigNumber first, BigNumber one, BigNumber second, BigNumber two, BigNumber three, BigNumber four, BigNumber five, BigNumber six)
        : base(true, first, second)
    {
        keyOne = one;
        keyTwo = two;
        keyThree = three;
        keyFour = four;
        keyFive = five;
        keySix = six;
    }

    public BigNumber GetKeyOne()
    {
        CompositeKey v = this;
        return v.keyOne;
    }

    public BigNumber GetKeyTwo()
    {
        CompositeKey v = this;
        return v.keyTwo;
    }

    public BigNumber GetKeyThree()
    {
        CompositeKey v = this;
        return v.keyThree;
    }

    public BigNumber GetKeyFour()
    {
        CompositeKey v = this;
        return v.keyFour;
    }

    public BigNumber GetKeyFive()
    {
        CompositeKey v = this;
        return v.keyFive;
    }

    public BigNumber GetKeySix()
    {
        CompositeKey v = this;
        return v.keySix;
    }

    /// <summary>
    /// Matches only another CompositeKey whose eight values are all equal; unlike KeyPair2.Equals,
    /// tid() is not compared.
    /// </summary>
    public override bool Equals(object obj)
    {
        CompositeKey v;
        if (obj == this)
        {
            return true;
        }
        else
        {
            v = obj as CompositeKey;
            if (v == null)
            {
                return false;
            }
            return v.GetKeyFour().Equals(keyFour) && v.GetKeyFive().Equals(keyFive) && v.GetSecond().Equals(GetSecond()) && v.GetFirst().Equals(GetFirst())
                   && v.GetKeyTwo().Equals(keyTwo) && v.GetKeyThree().Equals(keyThree) && v.GetKeyOne().Equals(keyOne) && v.GetKeySix().Equals(keySix);
        }
    }

    /// <summary>
    /// XOR of all eight hashes, so keys that are equal under Equals hash alike; the order of the
    /// terms does not change the result.
    /// </summary>
    public override int GetHashCode()
    {
        return GetKeyFour().GetHashCode() ^ GetKeyFive().GetHashCode() ^ GetSecond().GetHashCode() ^ GetFirst().GetHashCode() ^ GetKeyTwo().GetHashCode()
               ^ GetKeyThree().GetHashCode() ^ GetKeyOne().GetHashCode() ^ GetKeySix().GetHashCode();
    }
}
