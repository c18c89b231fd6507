/// <summary>
/// Stores a DER value under an attribute identifier built from the given name string.
/// </summary>
internal sealed class AttributeSetter : AttributeBase
{
    public void SetNamedAttribute(string name, DerValue value)
    {
        phi(new MessageKind(name), value);
    }
}
