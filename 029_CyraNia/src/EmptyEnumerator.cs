/*
 * An enumerator over nothing: MoveNext always returns false, Current always throws, and one
 * instance is shared through Empty.
 */
using System;
using System.Collections;

internal sealed class EmptyEnumerator : IEnumerator
{
    public static readonly IEnumerator Empty = new EmptyEnumerator();

    public bool MoveNext()
    {
        return false;
    }

    public void Reset()
    {
    }

    public object Current
    {
        get
        {
            throw new InvalidOperationException(StringTable.fvc(-1510383486));
        }
    }
}
