/*
 * Holds four independent text-keyed tables for labels, colours, formats and notes, each filled by
 * its own Add method and handed out by its getter. Adding an existing key overwrites its value,
 * and a null key throws from the Hashtable indexer.
 */
#pragma warning disable 1591
#pragma warning disable 1573
using System.Collections;

internal sealed class StringTables
{
    private Hashtable m_labels;
    private Hashtable m_colors;
    private Hashtable m_formats;
    private Hashtable m_notes;

    public StringTables()
    {
        m_labels = new Hashtable();
        m_colors = new Hashtable();
        m_formats = new Hashtable();
        m_notes = new Hashtable();
    }

    public void AddLabel(string text, string value)
    {
        m_labels[text] = value;
    }

    public void AddColor(string text, RgbColor value)
    {
        m_colors[text] = value;
    }

    public void AddFormat(string text, string value)
    {
        m_formats[text] = value;
    }

    public void AddNote(string text, string value)
    {
        m_notes[text] = value;
    }

    /// <summary>
    /// Returns the live table, so changes the caller makes show in this store.
    /// </summary>
    public Hashtable GetLabels()
    {
        return m_labels;
    }

    public Hashtable GetColors()
    {
        return m_colors;
    }

    public Hashtable GetFormats()
    {
        return m_formats;
    }

    public Hashtable GetNotes()
    {
        return m_notes;
    }
}
