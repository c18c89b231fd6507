/*
 * Builds and writes the output's color table. ColorPalette keeps an ordered list of ColorEntry
 * values, and a color's position in that list is the number other content uses for it.
 * IndexOfColor finds a color by its red, green and blue values, or appends it if it is not there.
 * AttachInput then writes every entry in that same order, followed by the document trailer.
 * ColorEntry stores one RGB triple plus an index, which it takes either from its caller or from
 * the section writer's ComputeRuleIndex when a document is attached.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class ColorEntry : ContentWriter, IStreamSink, ISection, IStreamInput
{
    /// <summary>
    /// The five-argument constructor sets this directly. The other constructors and SetWriter take
    /// it from ComputeRuleIndex when doc is set, and the constructors leave it at 0 when doc is
    /// null. It is not part of Equals or GetHashCode.
    /// </summary>
    private int index;

    private int red;

    private int green;

    private int blue;

    /// <summary>
    /// Takes the index as given and never calls ComputeRuleIndex; ColorPalette uses this
    /// constructor for its two fixed entries.
    /// </summary>
    protected internal ColorEntry(TextWriter2 writer, int red, int green, int blue, int index) : base(writer)
    {
        this.red = red;
        this.blue = blue;
        this.green = green;
        this.index = index;
    }

    /// <summary>
    /// Copies the channels of other but not its index. A null other leaves all three channels at 0.
    /// </summary>
    public ColorEntry(TextWriter2 writer, ColorEntry other) : base(writer)
    {
        if (other != null)
        {
            red = other.GetRed();
            green = other.GetGreen();
            blue = other.GetBlue();
        }
        if (doc != null)
        {
            index = doc.GetSectionWriter().ComputeRuleIndex(this);
        }
    }

    public ColorEntry(TextWriter2 writer, RgbColor color) : base(writer)
    {
        if (color != null)
        {
            red = color.GetRed();
            blue = color.GetBlue();
            green = color.GetGreen();
        }
        if (doc != null)
        {
            index = doc.GetSectionWriter().ComputeRuleIndex(this);
        }
    }

    public ColorEntry(TextWriter2 writer, int red, int green, int blue) : base(writer)
    {
        this.red = red;
        this.blue = blue;
        this.green = green;
        if (doc != null)
        {
            index = doc.GetSectionWriter().ComputeRuleIndex(this);
        }
    }

    private static byte[] RedKeyword = ByteConverter.GetBytes(StringTable.GetString(-1509961514));

    private static byte[] GreenKeyword = ByteConverter.GetBytes(StringTable.GetString(-1509961523));

    private static byte[] BlueKeyword = ByteConverter.GetBytes(StringTable.GetString(-1509961474));

    private static byte[] IndexKeyword = ByteConverter.GetBytes(StringTable.GetString(-1509982238));

    public override void Write(System.IO.Stream stream)
    {
    }

    public void AttachInput(System.IO.Stream stream)
    {
        stream.Write(RedKeyword, 0, RedKeyword.Length);
        byte[] data = FormatNumber(red);
        stream.Write(data, 0, data.Length);
        stream.Write(GreenKeyword, 0, GreenKeyword.Length);
        data = FormatNumber(green);
        stream.Write(data, 0, data.Length);
        stream.Write(BlueKeyword, 0, BlueKeyword.Length);
        data = FormatNumber(blue);
        stream.Write(data, 0, data.Length);
        stream.WriteByte((byte)';');
    }

    public void WriteBlue(System.IO.Stream stream)
    {
        try
        {
            stream.Write(IndexKeyword, 0, IndexKeyword.Length);
            byte[] data = FormatNumber(index);
            stream.Write(data, 0, data.Length);
        }
        catch (IOException)
        {
        }
    }

    public void WriteGreen(System.IO.Stream stream)
    {
    }

    /// <summary>
    /// Compares only the three channels, so two entries with different indexes are equal when their
    /// colors match.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is ColorEntry))
        {
            return false;
        }
        ColorEntry other = (ColorEntry)obj;
        if (red == other.GetRed())
        {
            if (green == other.GetGreen())
            {
                return blue == other.GetBlue();
            }
        }
        return false;
    }

    public override int GetHashCode()
    {
        // Packs the channels into one int, consistent with Equals; for example (1, 2, 3) gives
        // 0x010203, which is 66051.
        return (red << 16) | (green << 8) | blue;
    }

    public int GetBlue()
    {
        return blue;
    }

    public int GetGreen()
    {
        return green;
    }

    public int GetRed()
    {
        return red;
    }

    public int GetIndex()
    {
        return index;
    }

    public override void SetWriter(TextWriter2 writer)
    {
        base.SetWriter(writer);
        if (doc != null)
        {
            index = doc.GetSectionWriter().ComputeRuleIndex(this);
        }
    }
}

internal sealed class ColorPalette : ContentWriter, IStreamSink, ISection, IStreamInput
{
    private System.Collections.ArrayList colors = new System.Collections.ArrayList();

    /// <summary>
    /// Seeds black at position 0 and white at position 1, so the first new color added through
    /// IndexOfColor gets 2.
    /// </summary>
    public ColorPalette(TextWriter2 writer) : base(writer)
    {
        colors.Add(new ColorEntry(writer, 0, 0, 0, 0));
        colors.Add(new ColorEntry(writer, 255, 255, 255, 1));
    }

    private static byte[] TableKeyword = ByteConverter.GetBytes(StringTable.GetString(-1509961494));

    public int IndexOfColor(ColorEntry color)
    {
        // Scans the whole list and keeps the last matching position. With no match the color is
        // appended and its new position is returned; for example, a red entry on a fresh palette
        // returns 2 and the list grows to three entries.
        int index = -1;
        for (int i = 0; i < colors.Count; i++)
        {
            if (colors[i].Equals(color))
            {
                index = i;
            }
        }
        if (index == -1)
        {
            index = colors.Count;
            colors.Add(color);
        }
        return index;
    }

    public override void Write(System.IO.Stream stream)
    {
    }

    public void AttachInput(System.IO.Stream stream)
    {
        // Entries are written in list order, so each entry's place in the output matches the value
        // IndexOfColor returned for it.
        stream.Write(ContentWriter.OpenGroup, 0, ContentWriter.OpenGroup.Length);
        stream.Write(TableKeyword, 0, TableKeyword.Length);
        for (int i = 0; i < colors.Count; i++)
        {
            ((ColorEntry)colors[i]).AttachInput(stream);
        }
        stream.Write(ContentWriter.CloseGroup, 0, ContentWriter.CloseGroup.Length);
        doc.WriteTrailer(stream);
    }
}
