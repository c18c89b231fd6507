/*
 * Wraps loosely typed content and host services in small typed adapters. A comparer orders
 * FrameInfo objects, a logger writes tagged console lines built from StringTable strings, and a
 * stream source reads a file into a caller's stream. NodeList and ScalarOrNode build typed
 * wrappers from generic content. Their FromObject methods pass null or an existing instance
 * through, convert known content types and throw ArgumentException otherwise. ToSyntax turns each
 * wrapper back into syntax.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class AgmComparer : IComparer
{
    /// <summary>
    /// Sorts by offset, then by flags when offsets tie. For example, offsets 8 and 8 with flags 3
    /// and 1 give 2, so the left item sorts after the right. Both arguments must be FrameInfo,
    /// since the 'as' casts give null otherwise and the field reads then throw.
    /// </summary>
    int IComparer.Compare(object h, object w)
    {
        FrameInfo left = h as FrameInfo;
        FrameInfo right = w as FrameInfo;
        int result = left.offset - right.offset;
        if (result == 0)
        {
            result = left.flags - right.flags;
        }
        return result;
    }
}

internal sealed class ConsoleLogger : LogSink
{
    public override void WriteLine(ExecutionContext context, string tag, string format, params object[] args)
    {
        TextWriter writer = Console.Out;
        {
            if (tag != null)
            {
                writer.Write(StringTable.Lookup(-1510130139), (object)tag);
            }
            writer.Write(format, args);
            writer.Write(StringTable.Lookup(-1510130875));
        }
    }

    /// <summary>
    /// Differs from WriteLine only by the extra lookup string written between the tag and the
    /// formatted message.
    /// </summary>
    public override void WriteTagged(ExecutionContext context, string tag, string format, params object[] args)
    {
        TextWriter writer = Console.Out;
        {
            if (tag != null)
            {
                writer.Write(StringTable.Lookup(-1510130139), (object)tag);
            }
            writer.Write(StringTable.Lookup(-1510130095));
            writer.Write(format, args);
            writer.Write(StringTable.Lookup(-1510130875));
        }
    }
}

internal sealed class FileStreamSource : IStreamLoader
{
    private readonly FileInfo file;
    private readonly int bufferSize;

    /// <summary>
    /// bufferSize goes straight to FileStream, which rejects values that are not positive when
    /// OpenRead is called.
    /// </summary>
    public FileStreamSource(FileInfo file, int bufferSize)
    {
        this.file = file;
        this.bufferSize = bufferSize;
    }

    public Stream OpenRead()
    {
        return new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize);
    }

    /// <summary>
    /// Copies the whole file through a fresh stream from OpenRead and closes only that source; the
    /// destination stays open and belongs to the caller.
    /// </summary>
    public void Load(Stream destination)
    {
        Stream source = OpenRead();
        StreamUtil.CopyStream(source, destination);
        source.Close();
    }

    public object GetSource()
    {
        return file;
    }
}

/// <summary>
/// Holds an optional Document head and an optional Argument array; each constructor leaves the
/// parts it does not receive null.
/// </summary>
internal sealed class NodeList : ContentItem
{
    private readonly Document head;
    private readonly Argument[] items;

    /// <summary>
    /// The first element becomes head if it is a Document, and the next element, if any, is read as
    /// the item list; otherwise the first element itself is the list. Any later elements are
    /// ignored. For example, [doc, list of 2] gives head doc and 2 items, while [list] leaves head
    /// null.
    /// </summary>
    public NodeList(ContentInfo2 info)
    {
        if (info.__n5300fce29f38d00420efbe43() < 1)
        {
            throw new ArgumentException(StringTable.Lookup(-1510078139));
        }
        IEnumerator enumerator = info.GetEnumerator();
        enumerator.MoveNext();
        object current = enumerator.Current;
        if (current is Document)
        {
            head = Document.gar(current);
            if (enumerator.MoveNext())
            {
                current = enumerator.Current;
            }
            else
            {
                current = null;
            }
        }
        // current is null only when the sole element was a Document, so items stays null.
        if (current != null)
        {
            ContentInfo2 list = ContentInfo2.syi(current);
            items = new Argument[list.__n5300fce29f38d00420efbe43()];
            for (int i = 0; i < list.__n5300fce29f38d00420efbe43(); i++)
            {
                items[i] = Argument.ecx((object)list.__n6150f7d39717e7ab5cac385f(i));
            }
        }
    }

    public NodeList(Document head, Argument[] items)
    {
        this.head = head;
        this.items = items;
    }

    public NodeList(Document head)
    {
        this.head = head;
    }

    public NodeList(Argument[] items)
    {
        this.items = items;
    }

    public static NodeList FromObject(object value)
    {
        if (value == null || value is NodeList)
        {
            return (NodeList)value;
        }
        if (value is ContentInfo2)
        {
            return new NodeList(ContentInfo2.syi(value));
        }
        throw new ArgumentException(StringTable.Lookup(-1509971685) + value.GetType().FullName, StringTable.Lookup(-1510165537));
    }

    public Document GetHead()
    {
        return head;
    }

    public Argument[] GetItems()
    {
        return items;
    }

    /// <summary>
    /// Head, if set, comes first, then all items wrapped as one nested ItemEnumerable; null parts
    /// are left out.
    /// </summary>
    public override HashUtil ToSyntax()
    {
        ItemCollection collection = new ItemCollection(new ContentItem[0]);
        if (head != null)
        {
            collection.rnf(new ContentItem[] { head });
        }
        if (items != null)
        {
            ContentItem[] arguments = items;
            collection.rnf(new ContentItem[] { new ItemEnumerable(arguments) });
        }
        return new ItemEnumerable(collection);
    }
}

/// <summary>
/// Value holds either a compact WrappedEntry scalar or a Document.
/// </summary>
internal sealed class ScalarOrNode : ContentItem, IDescribable
{
    internal ContentItem Value;

    /// <summary>
    /// Only 0 and 1 are accepted; for example, 2 throws with the value appended to the message.
    /// </summary>
    public ScalarOrNode(int value)
    {
        if (value == 0 || value == 1)
        {
            Value = new WrappedEntry(value);
            return;
        }
        throw new ArgumentException(StringTable.Lookup(-1510078318) + value.ToString());
    }

    public ScalarOrNode(Document node)
    {
        Value = node;
    }

    public static ScalarOrNode FromObject(object value)
    {
        if (value == null || value is ScalarOrNode)
        {
            return (ScalarOrNode)value;
        }
        if (value is WrappedEntry)
        {
            // The wrapped integer goes back through the int constructor, so values other than 0
            // and 1 are rejected here too.
            return new ScalarOrNode(WrappedEntry.vpi(value).vpi().pnl());
        }
        if (value is Document)
        {
            return new ScalarOrNode(Document.gar(value));
        }
        throw new ArgumentException(StringTable.Lookup(-1509971685) + value.GetType().FullName, StringTable.Lookup(-1510165537));
    }

    /// <summary>
    /// Tells which accessor is usable: GetInt casts Value to WrappedEntry and GetNode to Document,
    /// so the wrong call throws InvalidCastException.
    /// </summary>
    public bool IsCompact()
    {
        return Value is WrappedEntry;
    }

    public int GetInt()
    {
        return ((WrappedEntry)Value).vpi().pnl();
    }

    public Document GetNode()
    {
        return (Document)Value;
    }

    public override HashUtil ToSyntax()
    {
        return Value.ToSyntax();
    }
}
