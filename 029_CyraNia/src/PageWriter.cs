/*
 * Writes a page-level section to a stream as a header followed by a body of image resources.
 * Constructors that take a TextWriter2 and a ColumnGroup copy geometry, fill and properties from
 * an ElementBase or Scene. Along the way they group runs of plain properties into Brush objects
 * and collect the resulting resource sinks in pointsList. AttachInput writes the header fields:
 * format prefix, element type, model state, fill index, page limit, block counts and page number.
 * WriteToStream then writes each collected sink, or a default block when none were collected. The
 * writer and column group must be set before initialization, because both are used to build state,
 * fill and resources.
 */
using System.Collections;
using System.IO;

internal sealed class PageWriter : ElementBase, IStreamSink, ISection, IStreamInput
{
    /// <summary>
    /// Supplies the source whose default state, block count and left flag are read during
    /// initialization and writing.
    /// </summary>
    private ColumnGroup columnGroup;
    /// <summary>
    /// Resource sinks in the order they were collected during initialization; WriteToStream writes
    /// them in this order, and an empty list makes it write a default block instead.
    /// </summary>
    private ArrayList pointsList;
    private int pageNumber;
    private int pageLimit;
    private ModelState state;
    private ColorEntry fill;
    /// <summary>
    /// Copied from the source; when positive, AttachInput writes half of it four times.
    /// </summary>
    private int blockCount;
    /// <summary>
    /// Selects the prefix AttachInput writes: 0 writes none, 1 is set when the source element has
    /// more than one channel, and 2 is set by CopyFrom.
    /// </summary>
    private int headerFormat;
    private TextWriter2 writer;
    /// <summary>
    /// Set by SetOwnsStream and returned by IsHidden.
    /// </summary>
    private bool ownsStream;
    private bool readOnlyFlag;
    /// <summary>
    /// Taken from the Scene during its initialization.
    /// </summary>
    private float pixelAspectRatio;
    private float cmykRenderingIntent;
    private float rgbRenderingIntent;
    private float graySetup;

    public PageWriter()
    {
        state = new ModelState();
        elementType = 5;
    }

    public PageWriter(string path) : base(path)
    {
        state = new ModelState();
        elementType = 5;
    }

    public PageWriter(LayoutNode node) : base(node)
    {
        state = new ModelState();
        elementType = 5;
    }

    /// <summary>
    /// The only constructor that sets readOnlyFlag, which IsReadOnlyFlag returns.
    /// </summary>
    protected internal PageWriter(bool readOnly)
    {
        readOnlyFlag = readOnly;
        elementType = 5;
    }

    protected internal PageWriter(TextWriter2 textWriter, ColumnGroup group, ElementBase element)
    {
        // Both fields are assigned before InitValsHeaderResource, because it passes writer to
        // ModelState and ColorEntry, calls writer.GetHelper, and reads columnGroup's source.
        writer = textWriter;
        columnGroup = group;
        InitValsHeaderResource(element);
    }

    protected internal PageWriter(TextWriter2 textWriter, ColumnGroup group, Scene scene)
    {
        writer = textWriter;
        columnGroup = group;
        InitValsHeaderResource(scene);
    }

    /// <summary>
    /// Copies aspect ratio, channel count and element type from the element, builds the model state
    /// and fill, and turns its properties into resource sinks in source order.
    /// </summary>
    private void InitValsHeaderResource(ElementBase nextImage)
    {
        pointsList = new ArrayList();
        // With no element, state comes from the source's default; pointsList stays empty and fill
        // stays null, so AttachInput skips the fill field.
        if (null == nextImage)
        {
            state = new ModelState(writer, 2, columnGroup.GetSource().GetDefaultState());
            return;
        }

        aspectRatio = nextImage.GetAspectRatio();
        pixelChannels = nextImage.GetChannelCount();
        // For example, three channels select header format 1, while a single channel leaves it at
        // 0.
        if (nextImage.GetChannelCount() > 1)
        {
            headerFormat = 1;
        }

        // A PageWriter source passes its own state to be wrapped; any other element builds the
        // state from its width, height and resolution.
        if (nextImage is PageWriter)
        {
            state = new ModelState(writer, 2, ((PageWriter) nextImage).GetState());
        }
        else
        {
            state = new ModelState(writer, 2, nextImage.GetWidth(), nextImage.GetHeight(), nextImage.GetResolution());
        }

        elementType = nextImage.GetElementType();
        // Without a transparency property the fill defaults to white (255, 255, 255).
        if (nextImage.GetTransparencyProperty() == null)
        {
            fill = new ColorEntry(writer, 255, 255, 255);
        }
        else
        {
            fill = new ColorEntry(writer, nextImage.GetTransparencyProperty());
        }

        blockCount = (int) columnGroup.GetSource().GetBlockCount();
        // Collects runs of consecutive properties that are neither Brush nor BindingSource; for
        // properties A, B, Brush X, C this yields resources for Brush(A,B), then X, then Brush(C)
        // after the loop.
        Brush line = null;
        foreach (LayoutNode pobject in nextImage.GetProperties())
        {
            // An EncodingException raised while handling one object drops only that object's
            // resources, and the loop continues with the next object.
            try
            {
                if (!(pobject is Brush) && !(pobject is BindingSource))
                {
                    if (line != null)
                    {
                        line.AddProperty(pobject);
                    }
                    else
                    {
                        line = new Brush();
                        line.SetMetadataMode(nextImage.GetMetadataMode());
                        line.AddProperty(pobject);
                    }
                }
                else
                {
                    // The pending run is flushed before the Brush or BindingSource so the
                    // collected resources keep the source order.
                    if (line != null)
                    {
                        IStreamSink[] irs = writer.GetHelper().GetImageResources(line);
                        for (int j = 0; j < irs.Length; j++)
                        {
                            // Each sink is marked modified before it is added to the list.
                            irs[j].SetModified(true);
                            pointsList.Add(irs[j]);
                        }

                        line = null;
                    }

                    // A Brush whose ID is -1 takes the element's metadata mode before its
                    // resources are fetched.
                    if (pobject is Brush && ((Brush) pobject).GetID() == -1)
                    {
                        ((Brush) pobject).SetMetadataMode(nextImage.GetMetadataMode());
                    }

                    IStreamSink[] irs2 = writer.GetHelper().GetImageResources(pobject);
                    for (int j = 0; j < irs2.Length; j++)
                    {
                        irs2[j].SetModified(true);
                        pointsList.Add(irs2[j]);
                    }
                }
            }
            catch (EncodingException)
            {
            }
        }

        // A run still pending at the end of the loop has no Brush after it to trigger its flush,
        // so it is flushed here.
        if (line != null)
        {
            try
            {
                IStreamSink[] irs = writer.GetHelper().GetImageResources(line);
                for (int j = 0; j < irs.Length; j++)
                {
                    irs[j].SetModified(true);
                    pointsList.Add(irs[j]);
                }
            }
            catch (EncodingException)
            {
            }
        }
    }

    /// <summary>
    /// Same grouping as the element version, but it also copies margins, paddings and rendering
    /// intents, and fixes pixelChannels at 1, so headerFormat stays 0. It then appends canvas and
    /// item-list resources after the properties.
    /// </summary>
    private void InitValsHeaderResource(Scene nextImage)
    {
        pointsList = new ArrayList();
        if (null == nextImage)
        {
            state = new ModelState(writer, 2, columnGroup.GetSource().GetDefaultState());
            return;
        }

        blockCount = (int) columnGroup.GetSource().GetBlockCount();
        rgbRenderingIntent = nextImage.GetRgbRenderingIntent();
        cmykRenderingIntent = nextImage.GetCmykRenderingIntent();
        graySetup = nextImage.GetGraySetup();
        pixelAspectRatio = nextImage.GetPixelAspectRatio();
        state = new ModelState(writer, 2, nextImage.GetWidth(), nextImage.GetHeight(), nextImage.GetResolution());
        width = nextImage.GetWidth();
        resolution = nextImage.GetResolution();
        bottomMargin = nextImage.GetBottomMargin();
        rightMargin = nextImage.GetRightMargin();
        leftMargin = nextImage.GetLeftMargin();
        topMargin = nextImage.GetTopMargin();
        height = nextImage.GetHeight();
        bottomPadding = nextImage.GetBottomPadding();
        rightPadding = nextImage.GetRightPadding();
        leftPadding = nextImage.GetLeftPadding();
        topPadding = nextImage.GetTopPadding();
        aspectRatio = nextImage.GetAspectRatio();
        pixelChannels = 1;
        elementType = nextImage.GetElementType();
        if (nextImage.GetTransparencyProperty() == null)
        {
            fill = new ColorEntry(writer, 255, 255, 255);
        }
        else
        {
            fill = new ColorEntry(writer, nextImage.GetTransparencyProperty());
        }

        ArrayList objs = nextImage.GetProperties();
        // A null property list skips the grouping step, but canvas, item list and kernel are still
        // processed.
        if (objs != null)
        {
            Brush line = null;
            foreach (LayoutNode psObject in objs)
            {
                try
                {
                    if (!(psObject is Brush) && !(psObject is BindingSource))
                    {
                        if (line != null)
                        {
                            line.AddProperty(psObject);
                        }
                        else
                        {
                            line = new Brush();
                            line.SetMetadataMode(nextImage.GetMetadataMode());
                            line.AddProperty(psObject);
                        }
                    }
                    else
                    {
                        if (line != null)
                        {
                            IStreamSink[] irs = writer.GetHelper().GetImageResources(line);
                            for (int j = 0; j < irs.Length; j++)
                            {
                                irs[j].SetModified(true);
                                pointsList.Add(irs[j]);
                            }

                            line = null;
                        }

                        if (psObject is Brush && ((Brush) psObject).GetID() == -1)
                        {
                            ((Brush) psObject).SetMetadataMode(nextImage.GetMetadataMode());
                        }

                        IStreamSink[] irs2 = writer.GetHelper().GetImageResources(psObject);
                        for (int j = 0; j < irs2.Length; j++)
                        {
                            irs2[j].SetModified(true);
                            pointsList.Add(irs2[j]);
                        }
                    }
                }
                catch (EncodingException)
                {
                }
            }

            if (line != null)
            {
                try
                {
                    IStreamSink[] irs = writer.GetHelper().GetImageResources(line);
                    for (int j = 0; j < irs.Length; j++)
                    {
                        irs[j].SetModified(true);
                        pointsList.Add(irs[j]);
                    }
                }
                catch (EncodingException)
                {
                }
            }
        }

        // Canvas resources are added after all property resources, and item-list resources after
        // them.
        Canvas canvas = nextImage.GetCanvas();
        if (canvas != null)
        {
            try
            {
                IStreamSink[] irs = writer.GetHelper().GetImageResources(canvas);
                for (int j = 0; j < irs.Length; j++)
                {
                    irs[j].SetModified(true);
                    pointsList.Add(irs[j]);
                }
            }
            catch (EncodingException)
            {
            }
        }

        ItemList items = nextImage.GetItemList();
        if (items != null)
        {
            try
            {
                IStreamSink[] irs = writer.GetHelper().GetImageResources(items);
                for (int j = 0; j < irs.Length; j++)
                {
                    irs[j].SetModified(true);
                    pointsList.Add(irs[j]);
                }
            }
            catch (EncodingException)
            {
            }
        }

        // The kernel is attached through AddProperty on this object rather than being added to
        // pointsList.
        ImageKernel kernel = nextImage.GetKernel();
        if (kernel != null)
        {
            AddProperty(kernel);
        }
    }

    /// <summary>
    /// Writes, in this order: format prefix, element type tag, state, fill index, trailer-separated
    /// fields, block counts when positive, and the page number. Element types 1 and 5 share one
    /// tag; types other than 1, 4, 5 and 6 write no tag.
    /// </summary>
    public void AttachInput(Stream sb)
    {
        if (headerFormat == 1)
        {
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962500)));
        }

        if (headerFormat == 2)
        {
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962514)));
        }

        switch (elementType)
        {
            case 6:
                WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962728)));
                break;
            case 1:
            case 5:
                WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962743)));
                break;
            case 4:
                WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962690)));
                break;
        }

        // The model state serializes itself at this point in the header.
        state.WriteToStream(sb);
        if (fill != null)
        {
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962705)));
            WriteBytes(sb, WriteFixedString(fill.GetIndex()));
        }

        // Trailers from the writer separate the fill, the fixed field and the page limit.
        writer.WriteTrailer(sb);
        WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962658)));
        writer.WriteTrailer(sb);
        WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962675)));
        WriteBytes(sb, WriteFixedString(pageLimit));
        writer.WriteTrailer(sb);
        // A block count of zero or less skips the whole block-count group.
        if (blockCount > 0)
        {
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962627)));
            // Integer division, so a block count of 9 writes 4 in each of the four slots.
            WriteBytes(sb, WriteFixedString(blockCount / 2));
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962641)));
            WriteBytes(sb, WriteFixedString(blockCount / 2));
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962855)));
            WriteBytes(sb, WriteFixedString(blockCount / 2));
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962869)));
            WriteBytes(sb, WriteFixedString(blockCount / 2));
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962875)));
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962827)));
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962843)));
            WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962795)));
        }

        WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962811)));
        // The page number is always the final header field.
        WriteBytes(sb, WriteFixedString(pageNumber));
    }

    /// <summary>
    /// Writes the body, then the same closing bytes whether or not any sinks were collected.
    /// </summary>
    public void WriteToStream(Stream sb)
    {
        // With no sinks, writes a fixed header, the left-flag bytes only when the source has that
        // flag, and then an optional tag.
        if (pointsList.Count == 0)
        {
            sb.Write(EntryBlock.Header1, 0, EntryBlock.Header1.Length);
            if (columnGroup.GetSource().HasLeftFlag())
            {
                sb.Write(StyleSpec.LeftFlagBytes, 0, StyleSpec.LeftFlagBytes.Length);
            }

            sb.Write(EntryBlock.OptionalTag, 0, EntryBlock.OptionalTag.Length);
        }
        else
        {
            for (int i = 0; i < pointsList.Count; i++)
            {
                IStreamSink sink = (IStreamSink) pointsList[i];
                // A BulletGroupWriter receives the source's left flag before it writes.
                if (sink is BulletGroupWriter)
                {
                    ((BulletGroupWriter) sink).SetLeftFlag(columnGroup.GetSource().HasLeftFlag());
                }

                sink.WriteToStream(sb);
                // Trailer bytes go only after a BulletGroupWriter that is not the last entry; for
                // example, three bullet writers in a row produce two trailers.
                if (sink is BulletGroupWriter && i < pointsList.Count - 1)
                {
                    sb.Write(BulletGroupWriter.TrailerBytes, 0, BulletGroupWriter.TrailerBytes.Length);
                }
            }
        }

        WriteBytes(sb, ByteConverter.Unescape(StringTable.Lookup(-1509962762)));
    }

    protected internal void SetPageNumber(int value)
    {
        pageNumber = value;
    }

    protected internal int GetPageNumber()
    {
        return pageNumber;
    }

    protected internal void SetPageLimit(int value)
    {
        pageLimit = value;
    }

    protected internal int GetPageLimit()
    {
        return pageLimit;
    }

    protected internal int GetBlockCount()
    {
        return blockCount;
    }

    protected internal ModelState GetState()
    {
        return state;
    }

    /// <summary>
    /// Wraps the given state in a new ModelState bound to the current writer, so SetWriter must
    /// come first if the writer changes.
    /// </summary>
    public void SetState(ModelState value)
    {
        state = new ModelState(writer, 2, value);
    }

    protected internal ColorEntry GetFill()
    {
        return fill;
    }

    /// <summary>
    /// Takes the header fields from another PageWriter and selects header format 2. State and fill
    /// are assigned directly, so both writers refer to the same state and fill objects. pointsList
    /// is left as it is.
    /// </summary>
    protected internal void CopyFrom(PageWriter other)
    {
        headerFormat = 2;
        pageLimit = other.GetPageLimit();
        pageNumber = other.GetPageNumber();
        blockCount = other.GetBlockCount();
        state = other.GetState();
        elementType = other.GetElementType();
        fill = other.GetFill();
    }

    public void SetWriter(TextWriter2 textWriter)
    {
        writer = textWriter;
    }

    public void SetModified(bool b)
    {
    }

    /// <summary>
    /// Passes the flag on to each collected sink, so pointsList must already exist when this is
    /// called.
    /// </summary>
    public void SetOwnsStream(bool b)
    {
        ownsStream = b;
        for (int i = 0; i < pointsList.Count; i++)
        {
            ((IStreamSink) pointsList[i]).SetOwnsStream(b);
        }
    }

    public bool IsHidden()
    {
        return ownsStream;
    }

    /// <summary>
    /// Converts the number to decimal text before turning it into bytes, so 12 becomes the
    /// characters "12".
    /// </summary>
    private byte[] WriteFixedString(int px)
    {
        return ByteConverter.Unescape(px.ToString());
    }

    public bool IsReadOnlyFlag()
    {
        return readOnlyFlag;
    }

    /// <summary>
    /// Writes the entire array from offset 0.
    /// </summary>
    private static void WriteBytes(Stream stream, byte[] data)
    {
        stream.Write(data, 0, data.Length);
    }
}
