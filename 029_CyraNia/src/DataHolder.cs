/*
 * Wraps one byte array by reference; GetData returns that same array, uncopied.
 */
#pragma warning disable 1591

internal sealed class DataHolder : IBaseData
{
    private byte[] data;
    public DataHolder(byte[] value)
    {
        data = value;
    }
    public byte[] GetData()
    {
        DataHolder v = this;
        return v.data;
    }
}
