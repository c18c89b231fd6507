/*
 * Holds four helpers that share no state. PageBinding keeps a message kind and data block and
 * passes glyph lookup to its outline. MessageSender wraps text or codes in a payload and hands it,
 * with a MessageKind, to phi. ResourceTable parses its byte source into the entries array while
 * being constructed. ViewHandler supplies do-nothing drawing callbacks.
 */
using System;
using System.Collections;

internal sealed class PageBinding
{
    private DataBlock source;

    private MessageKind kind;

    private Outline outline;

    internal PageBinding(MessageKind kind, DataBlock source, Outline outline)
    {

        this.kind = kind;
        this.source = source;
        this.outline = outline;
    }

    internal DataBlock GetPageSource()
    {

        return source;
    }

    internal MessageKind GetMessageKind()
    {

        return kind;
    }

    /// <summary>
    /// The outline computes the result from the context; this binding adds nothing to it.
    /// </summary>
    internal GlyphReference Resolve(Context context)
    {

        return outline.ssp(context);
    }
}

internal sealed class MessageSender: AttributeBase
{
    /// <summary>
    /// Notices and warnings use different kinds, but both set the second DataMessage argument to
    /// null.
    /// </summary>
    public void SendNotice(string message)
    {

        phi(MessageKind.lwn, new DataMessage(message, (string)null));
    }

    public void SendWarning(string message)
    {

        phi(MessageKind.lyl, new DataMessage(message, (string)null));
    }

    /// <summary>
    /// Shares the warning kind lyl with SendWarning and differs only in sending a CodeMessage.
    /// </summary>
    public void SendCode(int code)
    {

        phi(MessageKind.lyl, new CodeMessage(code));
    }

    /// <summary>
    /// Unlike the other text senders, errors pass a StringTable value as the second DataMessage
    /// argument.
    /// </summary>
    public void SendError(string message)
    {

        phi(MessageKind.ljm, new DataMessage(message, StringTable.fvc(-1510198475)));
    }

    public void SendErrorCode(int code)
    {

        phi(MessageKind.ljm, new CodeMessage(code));
    }

    /// <summary>
    /// The reply sender is itself the payload, under kind mdp.
    /// </summary>
    public void SendReply(MessageSender reply)
    {

        phi(MessageKind.mdp, reply);
    }
}

internal sealed class ResourceTable: ResourceBase
{
    protected string[] entries;

    /// <summary>
    /// Both constructors set etr and etq first, because LoadTable reads them and uses etr in its
    /// error messages.
    /// </summary>
    internal ResourceTable(string path)
    {

        etr = path;
        etq = new ByteReader2(path);
        LoadTable();
    }

    internal ResourceTable(byte[] data)
    {

        etr = StringTable.fvc(-1510147471);
        etq = new ByteReader2(data);
        LoadTable();
    }

    /// <summary>
    /// The byte source must begin with a fixed four-character tag, or EncodingException is raised
    /// before any entry is read.
    /// </summary>
    internal void LoadTable()
    {

        etp = new Hashtable();

        try
        {

            if (!wew(4).Equals(StringTable.fvc(-1510147686)))
            {

                throw new EncodingException(etr + StringTable.fvc(-1510147695));
            }

            etq.vhq(4);
            int count = etq.vhw();
            entries = new string[count];
            int directoryStart = etq.zon();

            for (int index = 0; index < count; index++)
            {

                // The tag map is cleared for every entry, so wes only sees the current entry's
                // tags.
                etp.Clear();

                etq.zof(directoryStart);

                // Entry offsets sit four bytes apart; for entry 2, vhq receives 8.
                etq.vhq(index * 4);

                etv = etq.vhw();

                etq.zof(etv);

                // Each entry's first value must be 65536; any other value aborts the whole load.
                if (etq.vhw() != 65536)
                {

                    throw new EncodingException(etr + StringTable.fvc(-1510147663));
                }

                int tableCount = etq.vhu();
                etq.vhq(6);

                for (int tableIndex = 0; tableIndex < tableCount; tableIndex++)
                {

                    string tag = wew(4);

                    etq.vhq(4);

                    int[] location = new int[2];

                    location[0] = etq.vhw();

                    location[1] = etq.vhw();

                    // A repeated tag overwrites the earlier location pair.
                    etp[tag] = location;
                }

                entries[index] = wes();
            }
        }
        finally
        {

            // vhs runs even when a check throws partway through the load.
            if (etq != null)

                etq.vhs();
        }
    }

    internal string[] GetEntries()
    {

        return entries;
    }
}

/// <summary>
/// Every override point is an empty virtual method, so a subclass only needs to replace the calls
/// it handles.
/// </summary>
internal class ViewHandler: IDrawCommands
{
    public virtual void DrawLine(Context context, Arguments arguments)
    {

    }

    public virtual void DrawRectangle(Context context, Arguments arguments)
    {

    }

    public virtual void DrawShape(Context context, Arguments arguments)
    {

    }

    public virtual void FillPath(Context context, Arguments arguments)
    {

    }

    public virtual void DrawLine(Context context, Arguments arguments, float value)
    {

    }

    public virtual void DrawRectangle(Context context, Arguments arguments, float value)
    {

    }

    public virtual void DrawLine(Context context, Arguments arguments, float value, Brush brush)
    {

    }

    public virtual void DrawShape(Context context, Arguments arguments, float value)
    {

    }

    public virtual void DrawLine(Context context, Arguments arguments, float value, int count, Brush brush)
    {

    }

    public virtual void FillPath(Context context, Arguments arguments, float value)
    {

    }

    public virtual void DrawLine(Context context, Arguments arguments, ColorSpaceInfo colorSpace, string name)
    {

    }
}
