/// <summary>
/// Builds one table row from either a cell collection or a scene row, giving each cell writer a
/// width and a right edge measured against the printable page width, and writes the row to a stream
/// as byte fragments. MergeSpannedCells widens cells across column spans and links cells in the
/// following rows of the same layout to their merge parent, putting a shared placeholder into each
/// covered slot. RemoveHiddenCells drops hidden cells. Merging indexes other rows' cells by column,
/// so it relies on those lists still lining up. Write emits the row definition, each cell's
/// content, a separator, an optional repeated definition and the row end.
/// </summary>
internal sealed class ColumnGroup : ContentWriter
{
    /// <summary>
    /// Shared table layout. It supplies the column width percentages, the list of sibling rows used
    /// for row spans, and the flags and margins written into the definition.
    /// </summary>
    private TableLayout layout;
    private System.Collections.ArrayList cells;
    /// <summary>
    /// Printable width scaled by the layout percentage. It is written as the row width and used to
    /// size every cell.
    /// </summary>
    private int tableWidth;
    /// <summary>
    /// Position of this row in the layout's item list. It is used to find the rows below for row
    /// spans and is compared with the layout priority for the header flag.
    /// </summary>
    private int rowIndex;
    protected internal ColumnGroup(TextWriter2 output, TableLayout layout, CellCollection source, int rowIndex) : base(output)
    {
        this.layout = layout;
        this.rowIndex = rowIndex;
        BuildCells(source);
    }

    protected internal ColumnGroup(TextWriter2 output, TableLayout layout, SceneRow source, int rowIndex) : base(output)
    {
        this.layout = layout;
        this.rowIndex = rowIndex;
        BuildCells(source);
    }

    /// <summary>
    /// Fixed byte fragments of the row definition. Each is converted once from the string table and
    /// written in the order set by WriteRowDefinition.
    /// </summary>
    private static byte[] rowStart = ByteConverter.GetBytes(StringTable.Get(-1509962782));

    private static byte[] rowOpen = ByteConverter.GetBytes(StringTable.Get(-1509962977));

    private static byte[] widthPrefix = ByteConverter.GetBytes(StringTable.Get(-1509963006));

    private static byte[] lockedFlag = ByteConverter.GetBytes(StringTable.Get(-1509962958));

    private static byte[] headerFlag = ByteConverter.GetBytes(StringTable.Get(-1509962964));

    private static byte[] alignmentZero = ByteConverter.GetBytes(StringTable.Get(-1509962919));

    private static byte[] alignmentTwo = ByteConverter.GetBytes(StringTable.Get(-1509962923));

    private static byte[] alignmentOne = ByteConverter.GetBytes(StringTable.Get(-1509962943));

    private static byte[] alignmentThree = ByteConverter.GetBytes(StringTable.Get(-1509962883));

    private static byte[] headerPrefix = ByteConverter.GetBytes(StringTable.Get(-1509962903));

    private static byte[] paddingPrefixA = ByteConverter.GetBytes(StringTable.Get(-1509963111));

    private static byte[] paddingPrefixB = ByteConverter.GetBytes(StringTable.Get(-1509963125));

    private static byte[] paddingPrefixC = ByteConverter.GetBytes(StringTable.Get(-1509963131));

    private static byte[] paddingPrefixD = ByteConverter.GetBytes(StringTable.Get(-1509963081));

    private static byte[] paddingSuffixA = ByteConverter.GetBytes(StringTable.Get(-1509963103));

    private static byte[] paddingSuffixB = ByteConverter.GetBytes(StringTable.Get(-1509963055));

    private static byte[] paddingSuffixC = ByteConverter.GetBytes(StringTable.Get(-1509963071));

    private static byte[] paddingSuffixD = ByteConverter.GetBytes(StringTable.Get(-1509963023));

    private static byte[] leftPrefix = ByteConverter.GetBytes(StringTable.Get(-1509963039));

    private static byte[] leftMiddle = ByteConverter.GetBytes(StringTable.Get(-1509963248));

    private static byte[] leftSuffix = ByteConverter.GetBytes(StringTable.Get(-1509963261));

    private static byte[] cellsStart = ByteConverter.GetBytes(StringTable.Get(-1509963216));

    private static byte[] rowEnd = ByteConverter.GetBytes(StringTable.Get(-1509963231));

    private void BuildCells(CellCollection source)
    {
        cells = new System.Collections.ArrayList();
        // The printable width is the paper width minus both margins, then scaled as a percentage.
        // Paper 12240 with margins of 1800 gives 8640, and a value of 50 from GetHeight gives
        // 4320.
        tableWidth = writer.GetSectionWriter().GetPageSetup().GetPaperWidth() - writer.GetSectionWriter().GetPageSetup().GetLeftMargin() - writer.GetSectionWriter().GetPageSetup().GetRightMargin();
        tableWidth = (int)(tableWidth * layout.GetHeight() / 100f);
        int right = 0;
        int width = 0;
        for (int index = 0; index < source.GetCount(); index++)
        {
            // Each column width is a percentage of tableWidth, and right is the running sum. With
            // tableWidth 4320 and widths 25 and 75, the cells get width 1080 and right 1080, then
            // width 3240 and right 4320. The width array needs at least one entry per source cell.
            width = (int)(tableWidth * layout.GetColumnWidths()[index] / 100f);
            right += width;
            CellContent content = (CellContent)source.GetItem(index);
            CellWriter cell = new CellWriter(writer, this, content);
            cell.SetRight(right);
            cell.SetWidth(width);
            cells.Add(cell);
        }
    }

    private void BuildCells(SceneRow source)
    {
        cells = new System.Collections.ArrayList();
        tableWidth = writer.GetSectionWriter().GetPageSetup().GetPaperWidth() - writer.GetSectionWriter().GetPageSetup().GetLeftMargin() - writer.GetSectionWriter().GetPageSetup().GetRightMargin();
        tableWidth = (int)(tableWidth * layout.GetHeight() / 100f);
        int right = 0;
        int width = 0;
        Scene[] scenes = source.GetScenes();
        for (int index = 0; index < scenes.Length; index++)
        {
            // Same sizing as the cell collection overload, with one cell per scene.
            width = (int)(tableWidth * layout.GetColumnWidths()[index] / 100f);
            right += width;
            Scene scene = scenes[index];
            CellWriter cell = new CellWriter(writer, this, scene);
            cell.SetRight(right);
            cell.SetWidth(width);
            cells.Add(cell);
        }
    }

    protected internal void MergeSpannedCells()
    {
        // One placeholder instance fills every slot covered by a span, both in this row and in the
        // rows below.
        CellWriter placeholder = new CellWriter(true);
        for (int column = 0; column < cells.Count; column++)
        {
            CellWriter cell = (CellWriter)cells[column];
            if (cell.GetColumnSpan() > 1)
            {
                // Absorbs the next span-1 columns. A span of 3 at column 1 adds the widths of
                // columns 2 and 3 to both the width and the right edge. Columns past the last cell
                // are skipped.
                for (int span = cell.GetColumnSpan(), next = column + 1; next < column + span; next++)
                {
                    if (next < cells.Count)
                    {
                        CellWriter merged = (CellWriter)cells[next];
                        cell.SetRight(cell.GetRight() + merged.GetWidth());
                        cell.SetWidth(cell.GetWidth() + merged.GetWidth());
                        cells[next] = placeholder;
                    }
                }
            }

            // Rows below are looked up by the same column index, so removing hidden cells from
            // them first would shift those indices.
            if (cell.GetRowSpan() > 1)
            {
                System.Collections.ArrayList rows = layout.GetItems();
                for (int offset = 1; offset < cell.GetRowSpan(); offset++)
                {
                    // Stops when the span reaches past the last row of the layout.
                    if (rowIndex + offset >= rows.Count)
                    {
                        break;
                    }

                    // Every layout item is cast to ColumnGroup. The cell under this one is linked
                    // to it as its merge parent.
                    ColumnGroup row = (ColumnGroup)rows[rowIndex + offset];
                    ((CellWriter)row.GetCells()[column]).SetMergeParent(cell);

                    // A cell that spans both ways also covers the neighbouring columns in each
                    // lower row.
                    if (cell.GetColumnSpan() > 1)
                    {
                        for (int span = cell.GetColumnSpan(), next = column + 1; next < column + span; next++)
                        {
                            if (next < row.GetCells().Count)
                            {
                                row.GetCells()[next] = placeholder;
                            }
                        }
                    }
                }
            }
        }
    }

    protected internal void RemoveHiddenCells()
    {
        int index = 0;
        // The index advances only when nothing was removed, because RemoveAt shifts the next cell
        // into the current slot.
        while (index < cells.Count)
        {
            if (((CellWriter)cells[index]).IsHidden())
            {
                cells.RemoveAt(index);
            }
            else
            {
                index++;
            }
        }
    }

    private void WriteNumber(System.IO.Stream stream, int number)
    {
        byte[] value = ToBytes(number);
        stream.Write(value, 0, value.Length);
    }

    private void WriteRowDefinition(System.IO.Stream stream)
    {
        stream.Write(rowStart, 0, rowStart.Length);
        writer.WriteTrailer(stream);
        stream.Write(rowOpen, 0, rowOpen.Length);
        stream.Write(widthPrefix, 0, widthPrefix.Length);
        WriteNumber(stream, tableWidth);
        if (layout.GetIsLocked())
        {
            stream.Write(lockedFlag, 0, lockedFlag.Length);
        }

        // Rows up to and including the layout priority index get the header flag, so a priority of
        // 0 marks only the first row.
        if (rowIndex <= layout.GetPriority())
        {
            stream.Write(headerFlag, 0, headerFlag.Length);
        }

        // The column count picks one alignment fragment. The values 3 and 8 share one, and any
        // other value writes none.
        switch (layout.GetColumnCount())
        {
            case 0:
                stream.Write(alignmentZero, 0, alignmentZero.Length);
                break;
            case 2:
                stream.Write(alignmentTwo, 0, alignmentTwo.Length);
                break;
            case 1:
                stream.Write(alignmentOne, 0, alignmentOne.Length);
                break;
            case 3:
            case 8:
                stream.Write(alignmentThree, 0, alignmentThree.Length);
                break;
        }

        stream.Write(headerPrefix, 0, headerPrefix.Length);
        RowHeader header = layout.GetHeader();
        // The header fragment is always written, but the header content only when the layout has
        // one.
        if (header != null)
        {
            header.Write(stream);
        }

        // Half the top margin, truncated to an integer, is written into four prefix/suffix pairs;
        // a margin of 75 writes 37 each time. Nothing is written when the margin is zero or less.
        if (layout.GetTopMargin() > 0f)
        {
            stream.Write(paddingPrefixA, 0, paddingPrefixA.Length);
            WriteNumber(stream, (int)(layout.GetTopMargin() / 2f));
            stream.Write(paddingSuffixA, 0, paddingSuffixA.Length);
            stream.Write(paddingPrefixB, 0, paddingPrefixB.Length);
            WriteNumber(stream, (int)(layout.GetTopMargin() / 2f));
            stream.Write(paddingSuffixB, 0, paddingSuffixB.Length);
            stream.Write(paddingPrefixC, 0, paddingPrefixC.Length);
            WriteNumber(stream, (int)(layout.GetTopMargin() / 2f));
            stream.Write(paddingSuffixC, 0, paddingSuffixC.Length);
            stream.Write(paddingPrefixD, 0, paddingPrefixD.Length);
            WriteNumber(stream, (int)(layout.GetTopMargin() / 2f));
            stream.Write(paddingSuffixD, 0, paddingSuffixD.Length);
        }

        // The left margin is halved the same way and written twice, with no check for zero.
        stream.Write(leftPrefix, 0, leftPrefix.Length);
        WriteNumber(stream, (int)(layout.GetLeftMargin() / 2f));
        stream.Write(leftMiddle, 0, leftMiddle.Length);
        WriteNumber(stream, (int)(layout.GetLeftMargin() / 2f));
        stream.Write(leftSuffix, 0, leftSuffix.Length);
        stream.Write(cellsStart, 0, cellsStart.Length);
        writer.WriteTrailer(stream);
        // Cell definitions follow the row properties, in the current list order.
        for (int index = 0; index < cells.Count; index++)
        {
            ((CellWriter)cells[index]).WriteDefinition(stream);
        }
    }

    public override void Write(System.IO.Stream stream)
    {
        // The definition comes first, then each cell's content in the same order.
        WriteRowDefinition(stream);
        for (int index = 0; index < cells.Count; index++)
        {
            ((CellWriter)cells[index]).Write(stream);
        }

        stream.Write(ContentWriter.Separator, 0, ContentWriter.Separator.Length);
        // An option can repeat the same definition after the separator, before the row end.
        if (writer.GetOptions().RepeatsRowDefinition())
        {
            WriteRowDefinition(stream);
        }

        stream.Write(rowEnd, 0, rowEnd.Length);
        writer.WriteTrailer(stream);
    }

    protected internal TableLayout GetSource()
    {
        return layout;
    }

    /// <summary>
    /// Returns the live list, not a copy. MergeSpannedCells in a row above writes placeholders into
    /// it.
    /// </summary>
    protected internal System.Collections.ArrayList GetCells()
    {
        return cells;
    }

}
