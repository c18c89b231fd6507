/// <summary>
/// Keeps a list of names as identifiers in one slot and attaches boolean values in another. The
/// array setter needs one flag per stored name and keeps their order, so flag i pairs with name i.
/// </summary>
internal sealed class StringArrayAttribute : AttributeBase
{
    public StringArrayAttribute(string[] names): base(MessageKind.lnh)
    {
        EncodableVector vector = new EncodableVector();
        for (int index = 0; index < names.Length; index++)
        {
            vector.__n3af11667d2ab505573fac8bf(new MessageKind(names[index]));
        }

        phi(MessageKind.mbu, vector);
    }

    public void SetBooleanValue(bool value)
    {
        // Throws unless the slot holds a single identifier rather than a vector.
        if (!(ygu(MessageKind.mbu) is MessageKind))
        {
            throw new System.InvalidOperationException(StringTable.fvc(-1510146849));
        }

        phi(MessageKind.ljm, new BoolValue(value));
    }

    public void SetBooleanArrayValue(bool[] values)
    {
        GlyphReference current = ygu(MessageKind.mbu);
        if (current is EncodableVector)
        {
            // The counts must match exactly. Three names need three flags, and an empty names
            // array accepts only an empty flag array.
            if (((EncodableVector)current).zkx() != values.Length)
            {
                throw new System.InvalidOperationException(StringTable.fvc(-1510147062));
            }

            EncodableVector vector = new EncodableVector();
            for (int index = 0; index < values.Length; index++)
            {
                vector.__n3af11667d2ab505573fac8bf(new BoolValue(values[index]));
            }

            phi(MessageKind.ljm, vector);
            return;
        }

        throw new System.InvalidOperationException(StringTable.fvc(-1510146957));
    }
}
