/*
 * Holds two byte arrays by reference, without copies or null checks, so GetFirstBytes and
 * GetSecondBytes return exactly the arrays passed in.
 */
#pragma warning disable 1591

internal sealed class BytePair : IBaseData
{
    private byte[] secondBytes;
    private byte[] firstBytes;

    public BytePair(byte[] first, byte[] second)
    {
        firstBytes = first;
        secondBytes = second;
    }

    public byte[] GetFirstBytes()
    {
        BytePair v = this;
        return v.firstBytes;
    }

    public byte[] GetSecondBytes()
    {
        BytePair v = this;
        return v.secondBytes;
    }
}
