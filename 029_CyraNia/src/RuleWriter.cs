/*
 * Collects BindingRunner elements, with no duplicates, plus envelope writers, and writes them as
 * two list sections. The first section writes each envelope and then each element, each followed
 * by a trailer. Just before an element is written it receives a fresh priority from icc.NextId().
 * The second section writes one entry per element that refers to that priority and to the
 * element's id, so it depends on the first loop having run.
 */
using System.Collections;
using System.IO;

internal sealed class RuleWriter : ContentWriter, IStreamSink, ISection, IStreamInput
{
    /// <summary>
    /// Items in envelopes are cast to EnvelopeWriter in AttachInput, so any other type stored there
    /// throws InvalidCastException.
    /// </summary>
    private ArrayList elements;
    private ArrayList envelopes;

    public RuleWriter(TextWriter2 h) : base(h)
    {
        elements = new ArrayList();
        envelopes = new ArrayList();
    }

    private static byte[] ListOpen = ByteConverter.sel(StringTable.Lookup(-1509982440));
    private static byte[] ListClose = ByteConverter.sel(StringTable.Lookup(-1509982449));
    private static byte[] EntryOpen = ByteConverter.sel(StringTable.Lookup(-1509982422));
    private static byte[] TextOpen = ByteConverter.sel(StringTable.Lookup(-1509982370));

    public override void __n7cc244e3b3abbbba90dbc2a8(Stream h)
    {
    }

    public void AttachInput(Stream h)
    {
        byte[] w;
        h.Write(ContentWriter.iby, 0, ContentWriter.iby.Length);
        h.Write(ListOpen, 0, ListOpen.Length);
        icc.WriteTrailer(h);
        for (int i = 0; i < envelopes.Count; i++)
        {
            ((EnvelopeWriter)envelopes[i]).AttachInput(h);
            icc.WriteTrailer(h);
        }
        for (int j = 0; j < elements.Count; j++)
        {
            BindingRunner element = (BindingRunner)elements[j];
            // Priorities are reassigned on every call, so writing the same list twice gives
            // different priorities.
            element.SetPriority(icc.NextId());
            element.AttachInput(h);
            icc.WriteTrailer(h);
        }
        h.Write(ContentWriter.ibz, 0, ContentWriter.ibz.Length);
        icc.WriteTrailer(h);
        h.Write(ContentWriter.iby, 0, ContentWriter.iby.Length);
        h.Write(ListClose, 0, ListClose.Length);
        icc.WriteTrailer(h);
        // Reads the priorities assigned in the loop above, in the same element order.
        int k = 0;
        while (k < elements.Count)
        {
            h.Write(ContentWriter.iby, 0, ContentWriter.iby.Length);
            h.Write(EntryOpen, 0, EntryOpen.Length);
            h.Write(BindingRunner.GroupCloseTag, 0, BindingRunner.GroupCloseTag.Length);
            w = icf(((BindingRunner)elements[k]).GetPriority());
            h.Write(w, 0, w.Length);
            h.Write(TextOpen, 0, TextOpen.Length);
            w = icf(0);
            h.Write(w, 0, w.Length);
            h.Write(BindingRunner.RootHeaderTag, 0, BindingRunner.RootHeaderTag.Length);
            w = icf(((BindingRunner)elements[k]).GetId());
            h.Write(w, 0, w.Length);
            h.Write(ContentWriter.ibz, 0, ContentWriter.ibz.Length);
            icc.WriteTrailer(h);
            k++;
        }
        h.Write(ContentWriter.ibz, 0, ContentWriter.ibz.Length);
        icc.WriteTrailer(h);
    }

    /// <summary>
    /// For an element already present, returns its zero-based index. A new element returns the new
    /// Count, its one-based position. For example, the first add returns 1 and adding it again
    /// returns 0.
    /// </summary>
    public int AddElement(BindingRunner h)
    {
        if (elements.Contains(h))
        {
            return elements.IndexOf(h);
        }
        elements.Add(h);
        return elements.Count;
    }

    /// <summary>
    /// An element that is absent gives IndexOf -1 and nothing is removed. AddElement prevents
    /// duplicates, so one removal is enough.
    /// </summary>
    public void RemoveElement(BindingRunner h)
    {
        int index = elements.IndexOf(h);
        if (index >= 0)
        {
            elements.RemoveAt(index);
        }
    }
}
