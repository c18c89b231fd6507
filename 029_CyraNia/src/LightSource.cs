/// <summary>
/// Wraps a Lamp as a value whose equality is reference identity, while its hash comes from the
/// lamp, so equal instances always share a hash.
/// </summary>
internal sealed class LightSource : ValueBase
{
    private Lamp lamp;

    public LightSource(Lamp context)
            : base(4, 0.5f, 0.5f, 0.5f)
    {
        this.lamp = context;
    }

    public Lamp GetLamp()
    {
        var x = this;
        return x.lamp;
    }

    public override bool Equals(object obj)
    {
        var x = this;

        return (object)x == obj;
    }

    public override int GetHashCode()
    {
        var x = this;

        return x.lamp.GetHashCode();
    }
}
