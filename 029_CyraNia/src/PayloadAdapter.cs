/// <summary>
/// Adapts a Source to Adapter: ReadPayload and GetPayload both return source.wzm(), and
/// CreateWrapper wraps source.ire().
/// </summary>
internal sealed class PayloadAdapter : Adapter
{
    private Source source;
    public PayloadAdapter(Source source)
    {
        this.source = source;
    }
    public Wrapper CreateWrapper()
    {
        return new Wrapper(source.ire());
    }
    public Payload GetPayload()
    {
        return source.wzm();
    }
    protected override Payload ReadPayload()
    {
        return GetPayload();
    }
}
