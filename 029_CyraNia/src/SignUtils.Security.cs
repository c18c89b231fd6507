/*
 * Wraps one integer as a content item, and each call to CreateValue returns a new
 * BasicConstraintsValue built from it.
 */
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed class ParameterValueHolder : ContentItem
{
    private readonly int value;
    public ParameterValueHolder(int initialValue)
    {
        value = initialValue;
    }

    override public HashUtil CreateValue()
    {
        return new BasicConstraintsValue(value);
    }
}
