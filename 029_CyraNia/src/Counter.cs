using System;
using System.Collections;
using System.IO;

/// <summary>
/// Chain of BufferSegment items kept in issuer order, where each item's issuer names the next
/// item's subject. Index 0 is the item that no other item issued.
/// </summary>
internal sealed class Counter
{
    internal static IList SupportedFormats;

    /// <summary>
    /// Index 0 of SupportedFormats is the default used by GetDefaultBytes. The list is read-only,
    /// so that order cannot change.
    /// </summary>
    static Counter()
    {
        ArrayList formats = new ArrayList();
        formats.Add(StringTable.Lookup(-1510033178));
        formats.Add(StringTable.Lookup(-1510033392));
        formats.Add(StringTable.Lookup(-1510039916));
        SupportedFormats = ArrayList.ReadOnly(formats);
    }

    private IList items = new ArrayList();

    public Counter(ICollection source)
    {
        // Copies the collection first because SortItems removes entries from the list it is given.
        items = SortItems(new ArrayList(source));
    }

    public Counter(Stream input, string format)
    {
        items = new ArrayList();
        try
        {
            if (format.ToUpper().Equals(StringTable.Lookup(-1510033178).ToUpper()))
            {
                BerParser parser = new BerParser(input);
                HashUtil parsed = parser.ReadObject();
                if (!(parsed is ContentInfo2))
                {
                    throw new LoadException(StringTable.Lookup(-1510033394));
                }

                IEnumerator elements = ((ContentInfo2)parsed).GetEnumerator();
                items = new ArrayList();
                while (elements.MoveNext())
                {
                    MemoryStream buffer = new MemoryStream();
                    ItemWriter writer = new ItemWriter(buffer);
                    writer.WriteObject((ContentItem)elements.Current);
                    writer.Close();
                    Stream encoded = new MemoryStream(buffer.ToArray(), false);
                    // Inserting at the front reverses the stored order. GetBytes writes this
                    // format back from the last item down, so a load followed by GetBytes keeps
                    // the original sequence.
                    items.Insert(0, new ItemCodec().ReadItem(encoded));
                }
            }
            else if (format.ToUpper().Equals(StringTable.Lookup(-1510039916)) || format.ToUpper().Equals(StringTable.Lookup(-1510033392)))
            {
                input = new BufferedStream(input);
                items = new ArrayList();
                ItemCodec codec = new ItemCodec();
                BufferSegment item = null;
                // ReadItem returning null marks the end of the stream, so an empty stream gives an
                // empty chain.
                while ((item = codec.ReadItem(input)) != null)
                {
                    items.Add(item);
                }
            }
            else
            {
                throw new LoadException(StringTable.Lookup(-1510033306) + format);
            }
        }
        catch (IOException e)
        {
            // Only IOException is turned into LoadException; parser and cast failures propagate as
            // they are.
            throw new LoadException(StringTable.Lookup(-1510033533) + e.ToString());
        }

        items = SortItems(items);
    }

    /// <summary>
    /// Returns source unchanged when it has fewer than two items or is already chained. Otherwise
    /// it empties source while building the result, so callers must pass a list they own. Example:
    /// [B, A], where A's issuer equals B's subject, gives [A, B].
    /// </summary>
    private static IList SortItems(IList source)
    {
        if (source.Count < 2)
        {
            return source;
        }

        ResourceName issuer = ((BufferSegment)source[0]).GetIssuer();
        bool ordered = true;
        IList sorted, original;
        for (int i = 1; i != source.Count; i++)
        {
            BufferSegment next = (BufferSegment)source[i];
            if (issuer.IsEquivalent(next.GetSubject(), true))
            {
                issuer = ((BufferSegment)source[i]).GetIssuer();
            }
            else
            {
                ordered = false;
                break;
            }
        }

        if (ordered)
        {
            return source;
        }

        // original keeps the input order as the fallback for any chain that cannot be rebuilt.
        sorted = new ArrayList(source.Count);
        original = new ArrayList(source);
        for (int i = 0; i < source.Count; i++)
        {
            BufferSegment item = (BufferSegment)source[i];
            bool found = false;
            ResourceName subject = item.GetSubject();
            foreach (object other in source)
            {
                if (((BufferSegment)other).GetIssuer().IsEquivalent(subject, true))
                {
                    found = true;
                    break;
                }
            }

            // A start item is one whose subject is no item's issuer. A self-issued item matches
            // itself here, so it never starts the chain.
            if (!found)
            {
                sorted.Add(item);
                source.RemoveAt(i);
            }
        }

        // More than one start item means several chains, so the input order is returned unsorted.
        if (sorted.Count > 1)
        {
            return original;
        }

        // sorted grows inside this loop, so each appended item is in turn used to find its own
        // issuer.
        for (int i = 0; i != sorted.Count; i++)
        {
            issuer = ((BufferSegment)sorted[i]).GetIssuer();
            for (int j = 0; j < source.Count; j++)
            {
                BufferSegment candidate = (BufferSegment)source[j];
                if (issuer.IsEquivalent(candidate.GetSubject(), true))
                {
                    sorted.Add(candidate);
                    source.RemoveAt(j);
                    break;
                }
            }
        }

        // Leftovers mean a break in the chain, or no start item at all, as in a cycle; the input
        // order is returned.
        if (source.Count > 0)
        {
            return original;
        }

        return sorted;
    }

    public IEnumerable FormatNames()
    {
        return new ReadOnlyKeyCollection(SupportedFormats);
    }

    /// <summary>
    /// Order matters: the same items in another order are not equal, which matches GetHashCode
    /// folding items in sequence.
    /// </summary>
    public override bool Equals(object obj)
    {
        if ((object)this == obj)
        {
            return true;
        }

        Counter other = obj as Counter;
        if (other == null)
        {
            return false;
        }

        IList ownItems = GetItems();
        IList otherItems = other.GetItems();
        if (ownItems.Count != otherItems.Count)
        {
            return false;
        }

        IEnumerator ownEnumerator = ownItems.GetEnumerator();
        IEnumerator otherEnumerator = otherItems.GetEnumerator();
        while (ownEnumerator.MoveNext())
        {
            otherEnumerator.MoveNext();
            if (!object.Equals(ownEnumerator.Current, otherEnumerator.Current))
            {
                return false;
            }
        }

        return true;
    }

    public override int GetHashCode()
    {
        int hash = 0;
        foreach (object item in items)
        {
            hash = hash * 31 + (item == null ? 0 : item.GetHashCode());
        }

        return hash;
    }

    /// <summary>
    /// Encodes with the first supported format, and returns null only if no name is a string.
    /// </summary>
    public byte[] GetDefaultBytes()
    {
        foreach (object format in FormatNames())
        {
            if (format is string)
            {
                return GetBytes((string)format);
            }
        }

        return null;
    }

    public byte[] GetBytes(string format)
    {
        // Format names are matched ignoring case.
        if (string.Compare(format, StringTable.Lookup(-1510033178), true) == 0)
        {
            ItemCollection collection = new ItemCollection(new ContentItem[0]);
            for (int i = items.Count - 1; i >= 0; i--)
            {
                collection.Add(new ContentItem[] { ToContentObject((BufferSegment)items[i]) });
            }

            return ToEncoded(new ItemEnumerable(collection));
        }
        else if (string.Compare(format, StringTable.Lookup(-1510039916), true) == 0)
        {
            // Items go into the certificate set of a SignedData structure whose content type is
            // Data with no payload.
            Transform contentInfo = new Transform(KnownOids.Data, (ContentItem)null);
            ItemCollection collection = new ItemCollection(new ContentItem[0]);
            SequenceReader signedData;
            for (int i = 0; i != items.Count; i++)
            {
                collection.Add(new ContentItem[] { ToContentObject((BufferSegment)items[i]) });
            }

            signedData = new SequenceReader(new WrappedEntry(1), new PartWrapper(), contentInfo, new PartWrapper(collection), (SequenceValue)null, new PartWrapper());
            return ToEncoded(new Transform(KnownOids.SignedData, signedData));
        }
        else if (string.Compare(format, StringTable.Lookup(-1510033392), true) == 0)
        {
            MemoryStream output = new MemoryStream();
            RecordWriter writer = new RecordWriter(new StreamWriter(output));
            try
            {
                for (int i = 0; i != items.Count; i++)
                {
                    writer.WriteObject(items[i]);
                }

                // Closing the writer flushes the text into output, and ToArray still works on a
                // closed MemoryStream.
                writer.GetWriter().Close();
            }
            catch (Exception)
            {
                // Any failure becomes BuildException without the original exception attached.
                throw new BuildException(StringTable.Lookup(-1510033455));
            }

            return output.ToArray();
        }
        else
        {
            throw new BuildException(StringTable.Lookup(-1510033306) + format);
        }
    }

    /// <summary>
    /// Read-only view over the live list, not a copy.
    /// </summary>
    public IList GetItems()
    {
        return ArrayList.ReadOnly(items);
    }

    private HashUtil ToContentObject(BufferSegment item)
    {
        try
        {
            return HashUtil.Parse(item.GetEncoded());
        }
        catch (Exception e)
        {
            throw new BuildException(StringTable.Lookup(-1510033435), e);
        }
    }

    private byte[] ToEncoded(ContentItem item)
    {
        try
        {
            return item.GetEncoded(StringTable.Lookup(-1510164119));
        }
        catch (IOException e)
        {
            throw new BuildException(StringTable.Lookup(-1510033616), e);
        }
    }
}
