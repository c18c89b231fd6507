/*
 * Turns layout nodes into writable output elements and writes grouped content.
 * ElementFactory.CreateElements maps each node to zero or more IStreamSink elements, choosing by
 * the node's FixedLength code. GroupElement and SectionElement call it for each of their child
 * nodes, so nested groups are built recursively. GroupElement keeps an optional title plus its
 * children, shifts their positions by the item's offsets, and passes its enabled and ownership
 * flags down to them. MetadataElement writes a name and value pair under a fresh id taken from the
 * document.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

internal class GroupElement : ContentWriter
{
    /// <summary>
    /// Built from the first element the factory makes for the item's heading; it stays null when
    /// there is no heading.
    /// </summary>
    protected TitleBlock title;

    protected System.Collections.ArrayList children;

    public GroupElement(TextWriter2 writer, ItemBase item) : base(writer)
    {
        children = new System.Collections.ArrayList();
        // An EncodingException at any step ends construction quietly, keeping the title and any
        // children gathered before it.
        try
        {
            if (item.GetHeading() != null)
            {
                title = (TitleBlock)writer.GetHelper().CreateElements(item.GetHeading())[0];
            }
            // In compact mode, the plain text of the heading's code-10 nodes is also collected
            // into one TextRun and made the first child, but only when that text is not blank
            // after trimming.
            if (doc.GetCompact() && item.GetHeading() != null)
            {
                StringBuilder text = new StringBuilder();
                foreach (LayoutNode node in item.GetHeading())
                {
                    if (node.FixedLength() == 10)
                    {
                        text.Append(((TextNode)node).GetText());
                    }
                }
                if (text.ToString().Trim().Length > 0)
                {
                    TextRun run = new TextRun(text.ToString());
                    run.SetWriter(doc);
                    children.Add(run);
                }
            }
            // Each child node may yield several elements. Null ones are skipped, and the order of
            // the rest is kept.
            foreach (LayoutNode node in item)
            {
                IStreamSink[] sinks = writer.GetHelper().CreateElements(node);
                for (int i = 0; i < sinks.Length; i++)
                {
                    if (sinks[i] != null)
                    {
                        children.Add(sinks[i]);
                    }
                }
            }
            // Runs after all children exist so the offset reaches them. Nested GroupElements
            // already offset themselves in their own constructor, so the parent's shift adds to
            // theirs.
            Offset(item.GetLeft(), item.GetTop(), item.GetIndent());
        }
        catch (EncodingException)
        {
        }
    }

    public override void Write(System.IO.Stream stream)
    {
        // The start marker is written even when there is no title; children follow in the order
        // they were added.
        stream.Write(TitleBlock.StartMarker, 0, TitleBlock.StartMarker.Length);
        if (title != null)
        {
            title.Write(stream);
        }
        foreach (IStreamSink child in children)
        {
            child.Write(stream);
        }
    }

    public override void SetEnabled(bool value)
    {
        base.SetEnabled(value);
        for (int i = 0; i < children.Count; i++)
        {
            ((IStreamSink)children[i]).SetEnabled(value);
        }
    }

    /// <summary>
    /// The flag is handed on to each child through SetOwnsStream, not through ApplyFlag.
    /// </summary>
    public override void ApplyFlag(bool value)
    {
        base.ApplyFlag(value);
        for (int i = 0; i < children.Count; i++)
        {
            ((IStreamSink)children[i]).SetOwnsStream(value);
        }
    }

    /// <summary>
    /// dx and dy are scaled by 20 and truncated, so dx = 1.5 moves by 30. The title moves by dx
    /// only, while nested groups and TitleBlock children move by dx + indent. Nested groups get an
    /// indent of 0 so it is not added twice, and other child types keep their positions.
    /// </summary>
    private void Offset(float dx, float dy, float indent)
    {
        if (title != null)
        {
            title.SetLeft((int)(title.GetLeft() + dx * 20d));
            title.SetTop((int)(title.GetTop() + dy * 20d));
        }
        for (int i = 0; i < children.Count; i++)
        {
            IStreamSink child = (IStreamSink)children[i];
            if (child is GroupElement)
            {
                ((GroupElement)child).Offset(dx + indent, dy, 0f);
            }
            else if (child is TitleBlock)
            {
                TitleBlock block = (TitleBlock)child;
                block.SetLeft((int)(block.GetLeft() + (dx + indent) * 20d));
                block.SetTop((int)(block.GetTop() + dy * 20d));
            }
        }
    }
}

internal sealed class MetadataElement : ContentWriter
{
    private string name = string.Empty;

    private string value = string.Empty;

    public MetadataElement(TextWriter2 writer, MetadataNode node) : base(writer)
    {
        name = node.GetName();
        value = node.GetValue();
    }

    private static byte[] IdKeyword = ByteConverter.GetBytes(StringTable.GetString(-1509963172));

    private static byte[] NameKeyword = ByteConverter.GetBytes(StringTable.GetString(-1509963185));

    private static byte[] ValueKeyword = ByteConverter.GetBytes(StringTable.GetString(-1509963150));

    public override void Write(System.IO.Stream stream)
    {
        // Writes three groups in a fixed order: id, name, then value. Each group is open group,
        // keyword, separator, content, close group.
        stream.Write(ContentWriter.OpenGroup, 0, ContentWriter.OpenGroup.Length);
        stream.Write(IdKeyword, 0, IdKeyword.Length);
        stream.Write(ContentWriter.Separator, 0, ContentWriter.Separator.Length);
        // NextId is called on every Write, so writing the same element twice gives two different
        // ids.
        byte[] data = FormatNumber(doc.NextId());
        stream.Write(data, 0, data.Length);
        stream.Write(ContentWriter.CloseGroup, 0, ContentWriter.CloseGroup.Length);

        stream.Write(ContentWriter.OpenGroup, 0, ContentWriter.OpenGroup.Length);
        stream.Write(NameKeyword, 0, NameKeyword.Length);
        stream.Write(ContentWriter.Separator, 0, ContentWriter.Separator.Length);
        data = ByteConverter.GetBytes(name);
        stream.Write(data, 0, data.Length);
        stream.Write(ContentWriter.CloseGroup, 0, ContentWriter.CloseGroup.Length);

        stream.Write(ContentWriter.OpenGroup, 0, ContentWriter.OpenGroup.Length);
        stream.Write(ValueKeyword, 0, ValueKeyword.Length);
        // Only the value group has EntryBlock.Header1 between its keyword and the separator.
        stream.Write(EntryBlock.Header1, 0, EntryBlock.Header1.Length);
        stream.Write(ContentWriter.Separator, 0, ContentWriter.Separator.Length);
        data = ByteConverter.GetBytes(value);
        stream.Write(data, 0, data.Length);
        stream.Write(ContentWriter.CloseGroup, 0, ContentWriter.CloseGroup.Length);
    }
}

internal sealed class ElementFactory
{
    private TextWriter2 writer;

    public ElementFactory(TextWriter2 writer)
    {
        this.writer = writer;
    }

    /// <summary>
    /// An empty array means the node has no output, including for any code not listed below;
    /// DocumentWriter.TryAddElement treats that as not handled.
    /// </summary>
    public IStreamSink[] CreateElements(LayoutNode node)
    {
        System.Collections.ArrayList elements = new System.Collections.ArrayList();
        // A node that already is a sink is attached to this writer and returned unchanged as the
        // only element.
        if (node is IStreamSink)
        {
            IStreamSink sink = (IStreamSink)node;
            sink.SetWriter(writer);
            return new IStreamSink[] { sink };
        }
        switch (node.FixedLength())
        {
            case 10:
                TextNode text = (TextNode)node;
                // For fields, the attribute keys are checked in order and the first match wins. A
                // field with none of them becomes a ParagraphElement, as a non-field text does.
                if (text.IsField())
                {
                    if (text.GetAttributes().ContainsKey(StringTable.GetString(-1510206254)))
                    {
                        elements.Add(new ImageItem(writer, text.GetCanvas()));
                    }
                    else if (text.GetAttributes().ContainsKey(StringTable.GetString(-1510206710)))
                    {
                        elements.Add(new HeaderedWriter(writer));
                    }
                    else if (text.GetAttributes().ContainsKey(StringTable.GetString(-1510206458)))
                    {
                        // The attribute value is an object array whose element 1 is unboxed as a
                        // float. The resulting item is followed by a paragraph with fixed text.
                        ContentItem2 item = new ContentItem2((float)((object[])text.GetAttributes()[StringTable.GetString(-1510206458)])[1], 0);
                        item.SetWriter(writer);
                        elements.Add(item);
                        elements.Add(new ParagraphElement(writer, new TextNode(StringTable.GetString(-1510208786))));
                    }
                    else
                    {
                        elements.Add(new ParagraphElement(writer, text));
                    }
                }
                else
                {
                    elements.Add(new ParagraphElement(writer, text));
                }
                break;
            case 11:
                elements.Add(new EntryBlock(writer, (ItemList)node));
                break;
            case 12:
                elements.Add(new TitleBlock(writer, (Brush)node));
                break;
            case 17:
                elements.Add(new ShapeElement(writer, (ShapeNode)node));
                break;
            case 29:
                elements.Add(new MetadataElement(writer, (MetadataNode)node));
                break;
            case 32:
            case 34:
            case 35:
                elements.Add(new ImageItem(writer, (Canvas)node));
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                elements.Add(new LinkItem(writer, (TextSourceBase)node));
                break;
            case 14:
                elements.Add(new BindingRunner(writer, (BindingSource)node));
                break;
            case 15:
                elements.Add(new FieldElement(writer, (FieldNode)node));
                break;
            case 13:
                elements.Add(new GroupElement(writer, (ItemBase)node));
                break;
            case 16:
                elements.Add(new SectionElement(writer, (BufferedItems)node));
                break;
            case 22:
                // The node is first cast to SlotSetter. If that cast fails, the
                // InvalidCastException sends it through TableProxy.GetTarget instead; code 23 does
                // the same with ImageKernel.
                try
                {
                    elements.Add(new TableLayout(writer, (SlotSetter)node));
                }
                catch (InvalidCastException)
                {
                    elements.Add(new TableLayout(writer, ((TableProxy)node).GetTarget()));
                }
                break;
            case 23:
                try
                {
                    elements.Add(new TableLayout(writer, (ImageKernel)node));
                }
                catch (InvalidCastException)
                {
                    elements.Add(new TableLayout(writer, ((TableProxy)node).GetTarget()));
                }
                break;
            default:
                break;
        }
        return (IStreamSink[])elements.ToArray(typeof(IStreamSink));
    }
}

internal sealed class SectionElement : GroupElement
{
    public SectionElement(TextWriter2 writer, BufferedItems items) : base(writer, items)
    {
    }

    public override void Write(System.IO.Stream stream)
    {
        byte[] data;
        // The leading text is written only when the document's current item exists and is not
        // itself a section.
        if (doc.GetCurrentItem() != null && !(doc.GetCurrentItem() is SectionElement))
        {
            data = ByteConverter.GetBytes(StringTable.GetString(-1509963162));
            stream.Write(data, 0, data.Length);
        }
        // Unlike GroupElement.Write, no start marker is written here. The section writer's pages
        // come between the opening text and the title, and the closing text ends the section.
        data = ByteConverter.GetBytes(StringTable.GetString(-1509963374));
        stream.Write(data, 0, data.Length);
        doc.GetSectionWriter().WritePages(stream);
        if (title != null)
        {
            title.Write(stream);
        }
        for (int i = 0; i < children.Count; i++)
        {
            ((IStreamSink)children[i]).Write(stream);
        }
        data = ByteConverter.GetBytes(StringTable.GetString(-1509963377));
        stream.Write(data, 0, data.Length);
    }
}
