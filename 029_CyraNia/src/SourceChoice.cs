/// <summary>
/// Wraps a single data source as a choice item, built either from a string or through factories
/// that accept only certain concrete source types, and forwards name and metadata requests to that
/// wrapped source.
/// </summary>
internal sealed class SourceChoice :
    ContentItem,
    INameProvider,
    IDescribable
{
    private readonly IDataSource source;
    private SourceChoice(IDataSource h)
    {
        this.source = h;
    }
    public SourceChoice(string h)
    {
        this.source = new StringSource(h);
    }
    /// <summary>
    /// An existing SourceChoice is returned as the same instance. Any other IDataSource outside the
    /// five listed types falls through to the exception.
    /// </summary>
    public static SourceChoice CreateFromObject(object h)
    {
        if (h is SourceChoice)
        {
            return (SourceChoice)h;
        }
        if (h is IDataSource)
        {
            if (h is FileSource || h is StreamSource || h is MemorySource || h is StringSource || h is ByteSource3)
            {
                return new SourceChoice((IDataSource)h);
            }
        }
        throw new System.ArgumentException("illegal object in getInstance: " + h.GetType().Name, "h");
    }
    public static SourceChoice CreateFromSource(SourceRequest h, bool w)
    {
        // When the explicit-tag flag is false, this throws before h is read.
        if (!w)
        {
            throw new System.ArgumentException("choice item must be explicitly tagged");
        }
        return CreateFromObject(h.zhn());
    }
    public string GetName()
    {
        // The name comes directly from the wrapped source.
        return this.source.__n5164207a6801a45db8446d65();
    }
    public override HashUtil GetMetadata()
    {
        return this.source.__nc4eff87151c0788fa2a83770();
    }
}
