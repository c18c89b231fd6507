/// <summary>
/// Holds one InnerValue, given directly, built from a ResourceName, or built from a hash of a
/// transformed BuildRequest. Equality and hashing depend only on that inner value. Construction
/// failures are rethrown with the cause attached.
/// </summary>
internal sealed class WrappedValue
{
    internal readonly InnerValue Inner;

    public WrappedValue(InnerValue inner)
    {
        this.Inner = inner;
    }

    public WrappedValue(ResourceName name)
    {
        try
        {
            this.Inner = new InnerValue(name);
        }
        catch (System.Exception ex)
        {
            throw new System.ArgumentException(StringTable.Lookup(-1510046099), ex);
        }

    }

    public WrappedValue(BuildRequest request)
    {
        try
        {
            HashAlgorithm hash = ResourceLoader.CreateHash(StringTable.Lookup(-1510163026));
            // The whole serialized result of transforming the request is fed into the hash in one
            // block.
            byte[] data = Transformer.Transform(request).GetResult().ToByteArray();
            hash.TransformBlock(data, 0, data.Length);
            InputSource source = new BufferReader(ResourceLoader.CreateStream(hash));
            this.Inner = new InnerValue(source);
        }
        catch (System.Exception ex)
        {
            // The message includes the cause's text, and the cause is also kept as the inner
            // exception.
            throw new SigningException(StringTable.Lookup(-1510044945) + ex, ex);
        }
    }

    public InnerValue GetInner()
    {
        return this.Inner;
    }

    public override bool Equals(object right)
    {
        if (right == this)
        {
            return true;
        }

        WrappedValue other = right as WrappedValue;

        // A null argument or another type ends here as unequal.
        if (other == null)
        {
            return false;
        }

        return Inner.Equals(other.Inner);

    }

    public override int GetHashCode()
    {

        // Uses Inner's hash so that equal wrappers hash alike, matching Equals.
        return Inner.GetHashCode();
    }

}
