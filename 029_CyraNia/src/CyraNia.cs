/*
 * Converts table-like layout nodes into TableLayout elements and drives the overall document
 * output. TableLayout copies size, margins, column data and cells from one of two source types. It
 * wraps each cell in a ColumnGroup that refers back to the table, then writes the groups in order.
 * DocumentWriter owns one TextWriter2: page settings, margins and styles go to its section writer,
 * and elements come through the shared ElementFactory and are written with WriteItem. The Save
 * overloads hand the finished document to a Context2 with optional filters, and Detach writes the
 * header and starts over with an empty document.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class TableLayout : ContentWriter
{
    private System.Collections.ArrayList children;

    private float[] columnWidths;

    /// <summary>
    /// The default of 80 is replaced by the source's height in either constructor.
    /// </summary>
    private float height = 80F;

    private float x;

    private float y;

    private TableHeader header;

    private bool locked;

    private bool hidden;

    private int priority;

    private int columnCount = 1;

    /// <summary>
    /// -1 means no fill, and Write emits the fill keyword only when this is set.
    /// </summary>
    private int fillIndex = -1;

    public TableLayout(TextWriter2 doc, SlotSetter g)
        : base(doc)
    {
        // CreateTransform is called on the source before CopyG reads any of its values.
        g.CreateTransform();
        this.CopyG(g);
    }

    public TableLayout(TextWriter2 doc, ImageKernel g)
        : base(doc)
    {
        this.CopyMask(g);
    }

    private void CopyG(SlotSetter g)
    {
        this.children = new System.Collections.ArrayList();
        this.height = g.GetHeight();
        this.columnWidths = g.GetColumnWidths();
        // Margins are scaled by 20 into the units the getters below report; for example, 1.25
        // becomes 25.
        this.x = (float)(g.GetLeftMargin() * 20d);
        this.y = (float)(g.GetTopMargin() * 20d);
        this.header = new TableHeader(doc, 1, g.GetHeaderText(), g.GetHeaderAlignment(), g.GetHeaderStyle());
        this.columnCount = g.GetColumnCount();
        int i = 0;
        System.Collections.IEnumerator cells = g.GetCellEnumerator();
        try
        {
            while (cells.MoveNext())
            {
                CellSource child = (CellSource)cells.Current;
                // i is the zero-based position of the cell in enumeration order, and it is handed
                // to that cell's ColumnGroup.
                this.children.Add(new ColumnGroup(doc, this, child, i));
                i++;
            }
        }
        finally
        {
            // The enumerator is disposed even if a cell cast throws, provided it implements
            // IDisposable.
            IDisposable disposable = cells as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        // Merging and hidden-cell removal run only after every ColumnGroup exists. Each group is
        // merged before its hidden cells are removed.
        for (int j = 0; j < this.children.Count; j++)
        {
            ((ColumnGroup)this.children[j]).MergeSpannedCells();
            ((ColumnGroup)this.children[j]).RemoveHiddenCells();
        }
        this.priority = g.GetPriority();
        this.locked = g.GetIsLocked();
        this.hidden = g.GetIsHidden();
        // A NaN opacity leaves fillIndex at -1. Otherwise the opacity is multiplied by 2 and
        // truncated, so 0.75 gives 1 and 1.0 gives 2.
        if (!float.IsNaN(g.GetFillOpacity()))
        {
            this.fillIndex = (int)(g.GetFillOpacity() * 2f);
        }
    }

    /// <summary>
    /// Does the same copy as CopyG but with no header, hidden flag or fill.
    /// </summary>
    private void CopyMask(ImageKernel g)
    {
        // Leaves header null, so GetHeader returns null for tables built this way.
        this.children = new System.Collections.ArrayList();
        this.height = g.GetHeight();
        this.columnWidths = g.GetColumnWidths();
        this.x = (float)(g.GetLeftMargin() * 20d);
        this.y = (float)(g.GetTopMargin() * 20d);
        this.columnCount = g.GetColumnCount();
        int i = 0;
        foreach (KernelCell child in g.GetCells())
        {
            this.children.Add(new ColumnGroup(doc, this, child, i));
            i++;
        }
        for (int j = 0; j < this.children.Count; j++)
        {
            ((ColumnGroup)this.children[j]).MergeSpannedCells();
            ((ColumnGroup)this.children[j]).RemoveHiddenCells();
        }
        this.priority = g.GetPriority();
        this.locked = g.GetIsLocked();
    }

    public override void Write(System.IO.Stream st)
    {
        // When fileFormat is set, both the fill keyword and the start marker are left out. The
        // children and the closing EntryBlock.Header1 are written either way.
        if (!fileFormat)
        {
            if (fillIndex != -1)
            {
                st.Write(QueryTemplate.FillKeyword, 0, QueryTemplate.FillKeyword.Length);
                byte[] data = FormatNumber(fillIndex);
                st.Write(data, 0, data.Length);
            }
            st.Write(TitleBlock.StartMarker, 0, TitleBlock.StartMarker.Length);
        }
        foreach (ContentWriter child in children)
        {
            child.Write(st);
        }
        st.Write(EntryBlock.Header1, 0, EntryBlock.Header1.Length);
    }

    /// <summary>
    /// Gets the header of this table.
    /// </summary>
    protected internal TableHeader GetHeader()
    {
        return header;
    }

    /// <summary>
    /// Gets the left margin of this table, in twips.
    /// </summary>
    protected internal float GetLeftMargin()
    {
        return x;
    }

    /// <summary>
    /// Gets the top margin of this table, in twips.
    /// </summary>
    protected internal float GetTopMargin()
    {
        return y;
    }

    /// <summary>
    /// Gets a copy of the <code> float </code> array holding the column widths of this table.
    /// </summary>
    protected internal float[] GetColumnWidths()
    {
        return (float[])columnWidths.Clone();
    }

    /// <summary>
    /// Gets height value.
    /// </summary>
    protected internal float GetHeight()
    {
        return height;
    }

    /// <summary>
    /// Gets <code> ArrayList </code> column groups of this table.
    /// </summary>
    protected internal System.Collections.ArrayList GetItems()
    {
        // Returns the live list, so changes made to it show up in later writes.
        return children;
    }

    /// <summary>
    /// Gets flag that specifies whether this table is hidden.
    /// </summary>
    protected internal bool GetIsHidden()
    {
        return hidden;
    }

    /// <summary>
    /// Gets flag that specifies whether this table is locked.
    /// </summary>
    protected internal bool GetIsLocked()
    {
        return locked;
    }

    /// <summary>
    /// Gets number of columns of this table.
    /// </summary>
    protected internal int GetColumnCount()
    {
        return columnCount;
    }

    /// <summary>
    /// Gets priority of this table.
    /// </summary>
    protected internal int GetPriority()
    {
        return priority;
    }
}

internal sealed class DocumentWriter : ByteConverter
{
    private TextWriter2 doc;

    protected DocumentWriter(Arguments binding, System.IO.Stream stream)
        : base(binding, stream)
    {
        // The writer registers itself with the binding before its document is created.
        binding.SetRootBinderAsCallback(this);
        doc = new TextWriter2();
    }

    public static DocumentWriter Create(Arguments binding, System.IO.Stream stream)
    {
        return new DocumentWriter(binding, stream);
    }

    public override void AddNode(ContentSource source)
    {
        // Adding a node sets the section writer's first page; ClearNodes sets it back to null.
        doc.GetSectionWriter().SetFirstPage(source);
    }

    public override void ClearNodes()
    {
        doc.GetSectionWriter().SetFirstPage((ContentSource)null);
    }

    public override void RemoveNode(ContentSource source)
    {
        // Removing a node sets the section writer's second page; ClearRemovedNodes sets it back to
        // null.
        doc.GetSectionWriter().SetSecondPage(source);
    }

    public override void ClearRemovedNodes()
    {
        doc.GetSectionWriter().SetSecondPage(null);
    }

    public override void OnIndexChanged(int index)
    {
    }

    public override void Finish()
    {
    }

    public override void Commit()
    {
        // The base commit runs before the document store is reset.
        base.Commit();
        doc.ResetStore();
    }

    public override void Detach()
    {
        // Does nothing unless isOpen. The header is written to the source stream before
        // base.Detach, and a new empty TextWriter2 then replaces the document, so nothing carries
        // into the next session.
        if (isOpen)
        {
            doc.WriteHeader(sourceStream);
            base.Detach();
            doc = new TextWriter2();
        }
    }

    public override bool TryAddElement(LayoutNode info)
    {
        // While suspended, nothing is created. The result is true whenever the factory returned
        // any elements, even if all of them are null, and each non-null element is written in
        // order.
        if (suspended)
        {
            return false;
        }
        IStreamSink[] array = doc.GetHelper().CreateElements(info);
        if (array.Length != 0)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    doc.WriteItem(array[i]);
                }
            }
            return true;
        }
        return false;
    }

    public override bool TryAddHeader()
    {
        doc.WriteItem(new HeaderedWriter(doc));
        return true;
    }

    public override bool TrySetMargins(float left, float right, float top, float bottom)
    {
        // Values are scaled by 20 and truncated toward zero; for example, 72.5 becomes 1450 and
        // 0.03 becomes 0.
        doc.GetSectionWriter().GetTrailerWriter().SetLeft((int)(left * 20d));
        doc.GetSectionWriter().GetTrailerWriter().SetRight((int)(right * 20d));
        doc.GetSectionWriter().GetTrailerWriter().SetTop((int)(top * 20d));
        doc.GetSectionWriter().GetTrailerWriter().SetBottom((int)(bottom * 20d));
        return true;
    }

    public override bool TrySetStyle(ColorSpaceInfo style)
    {
        doc.GetSectionWriter().GetTrailerWriter().SetColorSpace(style);
        return true;
    }

    public void SetEncrypted(bool value)
    {
        // Sets the document's compact flag, which makes GroupElement also add its heading text as
        // a TextRun.
        doc.SetCompact(value);
    }

    public WriterOptions GetOutput()
    {
        return doc.GetOptions();
    }

    public void Save(System.IO.Stream stream)
    {
        Save(stream, (OutputFilter[])null);
    }

    /// <summary>
    /// Filters are added in array order, and a null array adds none.
    /// </summary>
    public void Save(System.IO.Stream stream, OutputFilter[] filters)
    {
        if (!isOpen)
        {
            throw new EncodingException(StringTable.GetString(-1509961408));
        }
        Context2 context = new Context2(settings);
        if (filters != null)
        {
            for (int i = 0; i < filters.Length; i++)
            {
                context.AddFilter(filters[i]);
            }
        }
        context.Write(stream, doc);
    }

    public void Save(System.IO.Stream stream, StringTables tables)
    {
        Save(stream, tables, null);
    }

    public void Save(System.IO.Stream stream, StringTables tables, OutputFilter[] filters)
    {
        if (!isOpen)
        {
            throw new EncodingException(StringTable.GetString(-1509961591));
        }
        Context2 context = new Context2(settings);
        if (filters != null)
        {
            for (int i = 0; i < filters.Length; i++)
            {
                context.AddFilter(filters[i]);
            }
        }
        context.Write(stream, doc, tables);
    }

    public void Save(LayoutNode node, System.IO.FileStream file)
    {
        Save(node, file, null);
    }

    public void Save(LayoutNode node, System.IO.FileStream file, OutputFilter[] filters)
    {
        // Unlike the stream overloads, this one does not require isOpen.
        Context2 context = new Context2(settings);
        if (filters != null)
        {
            for (int i = 0; i < filters.Length; i++)
            {
                context.AddFilter(filters[i]);
            }
        }
        context.Write(node, file, doc);
    }
}
