/*
 * Holds a block's layout settings (margins, depth, width, style, kind, label, version, visibility,
 * footer flag, line count) and two content templates, and serializes them as a byte stream.
 * AttachInput writes the full record: fixed tags decoded once from StringTable, and values as the
 * bytes icf returns. It calls WriteKindCode for the kind code and WriteBody for the margins. A
 * kind of 1023 switches the record from the line count and primary template to the label and
 * secondary template. WriteTrailer writes a shorter style-dependent sequence that reuses
 * WriteBody. Every constructor, including the copy constructor, takes a fresh id from
 * icc.NextId().
 */
using System.IO;

internal sealed class ElementBlock : ContentWriter, IStreamSink, ISection, IStreamInput
{
    private SectionDefinition section;
    private int depth;
    private int leftMargin;
    private int topMargin;
    private int rightMargin;
    private int bottomMargin;
    private bool hasFooter;
    private int width;
    private int spacing;
    private int style;
    private int lineCount;
    private QueryTemplate primaryContent;
    private QueryTemplate secondaryContent;
    private ElementBlock parentBlock;
    private BindingRunner owner;
    /// <summary>
    /// With the default of -1, WriteKindCode reaches its default branch and returns because -1 &lt;
    /// 1000, so no kind code is written until SetKind is called.
    /// </summary>
    private int kind = -1;
    private string label = StringTable.Lookup(-1509998456);
    private int version = 1;
    private bool visible = true;
    /// <summary>
    /// The -1 is never observed after construction, because every constructor overwrites it with
    /// icc.NextId().
    /// </summary>
    private int id = -1;

    public ElementBlock(TextWriter2 h) : base(h)
    {
        id = icc.NextId();
        // The primary and secondary templates are built on two separate Page instances (first
        // argument 2 and 3, both 10f with black), so they do not share a Page.
        SetPrimaryContent(new QueryTemplate(icc, new Page(2, 10f, 0, new RgbColor(0, 0, 0))));
        SetSecondaryContent(new Page(3, 10f, 0, new RgbColor(0, 0, 0)));
    }

    /// <summary>
    /// Same as the first constructor, but also records the owner; without it GetOwner returns null.
    /// </summary>
    public ElementBlock(TextWriter2 h, BindingRunner w) : base(h)
    {
        owner = w;
        id = icc.NextId();
        SetPrimaryContent(new QueryTemplate(icc, new Page(2, 10f, 0, new RgbColor(0, 0, 0))));
        SetSecondaryContent(new Page(3, 10f, 0, new RgbColor(0, 0, 0)));
    }

    /// <summary>
    /// Copies most settings but takes a new id. Both QueryTemplate references are shared with the
    /// source block, so a change made through one block's template is seen by the other. spacing,
    /// visible, hasFooter, lineCount, parentBlock and section are not copied and keep their field
    /// defaults (visible true, others zero or null).
    /// </summary>
    public ElementBlock(ElementBlock h) : base(h.icc)
    {
        id = icc.NextId();
        style = h.style;
        label = h.label;
        leftMargin = h.leftMargin;
        secondaryContent = h.secondaryContent;
        primaryContent = h.primaryContent;
        ice = h.ice;
        icd = h.icd;
        topMargin = h.topMargin;
        depth = h.depth;
        width = h.width;
        version = h.version;
        kind = h.kind;
        owner = h.owner;
        rightMargin = h.rightMargin;
        bottomMargin = h.bottomMargin;
    }

    /// <summary>
    /// Each tag is decoded once at type initialization. TextOpen and TextClose use the same lookup
    /// keys as PictureOpen and PictureClose, so each pair holds equal bytes.
    /// </summary>
    private static readonly byte[] OpenTag = ByteConverter.sel(StringTable.Lookup(-1509998464));
    private static readonly byte[] IdTag = ByteConverter.sel(StringTable.Lookup(-1509998415));
    private static readonly byte[] OpenTagEnd = ByteConverter.sel(StringTable.Lookup(-1509998376));
    private static readonly byte[] KindSeparator = ByteConverter.sel(StringTable.Lookup(-1509998392));
    private static readonly byte[] LinkStart = ByteConverter.sel(StringTable.Lookup(-1509998343));
    private static readonly byte[] LinkEnd = ByteConverter.sel(StringTable.Lookup(-1509998360));
    private static readonly byte[] VersionTag = ByteConverter.sel(StringTable.Lookup(-1509998568));
    private static readonly byte[] TitleTag = ByteConverter.sel(StringTable.Lookup(-1509998580));
    private static readonly byte[] ObjectOpen = ByteConverter.sel(StringTable.Lookup(-1509998531));
    private static readonly byte[] ObjectClose = ByteConverter.sel(StringTable.Lookup(-1509998546));
    private static readonly byte[] PictureOpen = ByteConverter.sel(StringTable.Lookup(-1509998553));
    private static readonly byte[] PictureClose = ByteConverter.sel(StringTable.Lookup(-1510207337));
    private static readonly byte[] TextGroupTag = ByteConverter.sel(StringTable.Lookup(-1509998510));
    private static readonly byte[] SpacingTag = ByteConverter.sel(StringTable.Lookup(-1509998522));
    private static readonly byte[] NoteTag = ByteConverter.sel(StringTable.Lookup(-1509998475));
    private static readonly byte[] FontTag = ByteConverter.sel(StringTable.Lookup(-1509982309));
    private static readonly byte[] FooterTag = ByteConverter.sel(StringTable.Lookup(-1509982322));
    private static readonly byte[] TextOpen = ByteConverter.sel(StringTable.Lookup(-1509998553));
    private static readonly byte[] TextClose = ByteConverter.sel(StringTable.Lookup(-1510207337));
    private static readonly byte[] MarginOpen = ByteConverter.sel(StringTable.Lookup(-1509982298));
    private static readonly byte[] MarginSeparator = ByteConverter.sel(StringTable.Lookup(-1509982244));
    private static readonly byte[] VisibleTag = ByteConverter.sel(StringTable.Lookup(-1509982262));

    public int Width()
    {
        return width;
    }

    public void SetWidth(int h)
    {
        width = h;
    }

    public int Style()
    {
        return style;
    }

    public void SetStyle(int h)
    {
        style = h;
    }

    /// <summary>
    /// Maps kind to a written code. Kinds 1 to 5 share codes with their 1000-range partners in a
    /// fixed pairing, for example 4 and 1001 both give icf(1), and 2 and 1003 both give icf(3). Any
    /// other kind of at least 1000 writes kind - 1000, for example 1010 gives icf(10). Other kinds
    /// below 1000, such as 0, 6 or -1, write nothing.
    /// </summary>
    private void WriteKindCode(Stream h)
    {
        byte[] w;
        switch (kind)
        {
            case 1:
            case 1000:
                w = icf(0);
                break;
            case 4:
            case 1001:
                w = icf(1);
                break;
            case 5:
            case 1002:
                w = icf(2);
                break;
            case 2:
            case 1003:
                w = icf(3);
                break;
            case 3:
            case 1005:
                w = icf(4);
                break;
            case 1006:
                w = icf(5);
                break;
            case 1007:
                w = icf(6);
                break;
            case 1004:
                w = icf(7);
                break;
            // These three cases give the same result as the default rule, since 1022 - 1000 = 22,
            // and so on.
            case 1022:
                w = icf(22);
                break;
            case 1023:
                w = icf(23);
                break;
            case 1255:
                w = icf(255);
                break;
            default:
                if (kind < 1000)
                {
                    return;
                }
                w = icf(kind - 1000);
                break;
        }
        h.Write(w, 0, w.Length);
    }

    /// <summary>
    /// Writes the complete block record in a fixed order. The group open (iby) and close (ibz)
    /// calls must stay balanced: three groups are opened and each is closed before the trailer.
    /// </summary>
    public void AttachInput(Stream h)
    {
        byte[] w;
        h.Write(ContentWriter.iby, 0, ContentWriter.iby.Length);
        h.Write(OpenTag, 0, OpenTag.Length);
        h.Write(OpenTagEnd, 0, OpenTagEnd.Length);
        // The kind code is written twice, once on each side of KindSeparator. It is skipped at
        // both spots when kind maps to nothing.
        WriteKindCode(h);
        h.Write(KindSeparator, 0, KindSeparator.Length);
        WriteKindCode(h);
        h.Write(LinkStart, 0, LinkStart.Length);
        w = icf(0);
        h.Write(w, 0, w.Length);
        h.Write(LinkEnd, 0, LinkEnd.Length);
        w = icf(0);
        h.Write(w, 0, w.Length);
        h.Write(SpacingTag, 0, SpacingTag.Length);
        w = icf(spacing);
        h.Write(w, 0, w.Length);
        h.Write(VersionTag, 0, VersionTag.Length);
        w = icf(version);
        h.Write(w, 0, w.Length);
        // Visibility and footer are written only as presence tags, with no value, so a false flag
        // leaves no trace in the output.
        if (visible)
        {
            h.Write(VisibleTag, 0, VisibleTag.Length);
        }
        if (hasFooter)
        {
            h.Write(FooterTag, 0, FooterTag.Length);
        }
        h.Write(NoteTag, 0, NoteTag.Length);
        w = icf(0);
        h.Write(w, 0, w.Length);
        h.Write(FontTag, 0, FontTag.Length);
        w = icf(0);
        h.Write(w, 0, w.Length);
        h.Write(ContentWriter.iby, 0, ContentWriter.iby.Length);
        h.Write(TitleTag, 0, TitleTag.Length);
        h.Write(IdTag, 0, IdTag.Length);
        w = icf(id);
        h.Write(w, 0, w.Length);
        // A kind of 1023 replaces the line-count object with the label text. The same kind test is
        // repeated below to choose the text tags and which template's iex value is written.
        if (kind != 1023)
        {
            h.Write(ObjectOpen, 0, ObjectOpen.Length);
            // Counts under 10 are preceded by an extra icf(0). For example, 7 writes icf(0) then
            // icf(7), while 12 writes only icf(12). Negative counts also get the leading zero.
            if (lineCount < 10)
            {
                w = icf(0);
                h.Write(w, 0, w.Length);
            }
            w = icf(lineCount);
            h.Write(w, 0, w.Length);
            h.Write(ObjectClose, 0, ObjectClose.Length);
        }
        else
        {
            h.Write(PictureOpen, 0, PictureOpen.Length);
            icc.WriteText(h, label, false, false);
            h.Write(PictureClose, 0, PictureClose.Length);
        }
        h.Write(ContentWriter.ibz, 0, ContentWriter.ibz.Length);
        h.Write(ContentWriter.iby, 0, ContentWriter.iby.Length);
        h.Write(TextGroupTag, 0, TextGroupTag.Length);
        if (kind != 1023)
        {
            h.Write(TextOpen, 0, TextOpen.Length);
        }
        h.Write(TextClose, 0, TextClose.Length);
        h.Write(ContentWriter.ibz, 0, ContentWriter.ibz.Length);
        h.Write(StringIndex.ifa, 0, StringIndex.ifa.Length);
        if (kind != 1023)
        {
            w = icf(primaryContent.iex());
            h.Write(w, 0, w.Length);
        }
        else
        {
            w = icf(secondaryContent.iex());
            h.Write(w, 0, w.Length);
        }
        w = ByteConverter.sel(StringTable.Lookup(-1509982238));
        h.Write(w, 0, w.Length);
        // The primary template is cast to Page, so this step needs GetPrimaryContent to return an
        // object of that type. A value read from it is wrapped in a ColorEntry, and the number the
        // section writer's jyj returns for it is written.
        w = icf(icc.GetSectionWriter().jyj(new ColorEntry(icc, ((Page)GetPrimaryContent()).__n5907da28d4f91c944a44caac())));
        h.Write(w, 0, w.Length);
        WriteBody(h);
        h.Write(ContentWriter.ibz, 0, ContentWriter.ibz.Length);
        // The trailer follows the final group close, after the margin body.
        icc.WriteTrailer(h);
    }

    /// <summary>
    /// Empty override: nothing is written through this path. The record is produced by AttachInput.
    /// </summary>
    public override void __n7cc244e3b3abbbba90dbc2a8(Stream h)
    {
    }

    /// <summary>
    /// Writes the depth only when it is greater than 0. Zero or negative depth writes nothing.
    /// </summary>
    protected void WriteHeader(Stream h)
    {
        if (depth > 0)
        {
            h.Write(BindingRunner.NameTag, 0, BindingRunner.NameTag.Length);
            byte[] w = icf(depth);
            h.Write(w, 0, w.Length);
        }
    }

    /// <summary>
    /// Writes left, top and right margins, then top again after MarginSeparator. bottomMargin does
    /// not appear in this sequence.
    /// </summary>
    public void WriteBody(Stream h)
    {
        byte[] w;
        h.Write(MarginOpen, 0, MarginOpen.Length);
        w = icf(leftMargin);
        h.Write(w, 0, w.Length);
        h.Write(StyleSpec.ifm, 0, StyleSpec.ifm.Length);
        w = icf(topMargin);
        h.Write(w, 0, w.Length);
        h.Write(StyleSpec.ifn, 0, StyleSpec.ifn.Length);
        w = icf(rightMargin);
        h.Write(w, 0, w.Length);
        h.Write(MarginSeparator, 0, MarginSeparator.Length);
        w = icf(topMargin);
        h.Write(w, 0, w.Length);
    }

    /// <summary>
    /// Writes the shorter style-based sequence: Header1, an optional tag, a style tag, the margin
    /// body, and twice the primary template's wxk value.
    /// </summary>
    public void WriteTrailer(Stream h)
    {
        byte[] w;
        h.Write(EntryBlock.Header1, 0, EntryBlock.Header1.Length);
        // icd is inherited from ContentWriter, and the copy constructor copies it.
        if (icd)
        {
            h.Write(EntryBlock.OptionalTag, 0, EntryBlock.OptionalTag.Length);
        }
        // Styles 0, 1 and 2 each get their own tag, and 3 and 8 share one. Any other style, for
        // example 4, writes no style tag.
        switch (style)
        {
            case 0:
                h.Write(StyleSpec.ifh, 0, StyleSpec.ifh.Length);
                break;
            case 2:
                h.Write(StyleSpec.ifi, 0, StyleSpec.ifi.Length);
                break;
            case 1:
                h.Write(StyleSpec.ifj, 0, StyleSpec.ifj.Length);
                break;
            case 3:
            case 8:
                h.Write(StyleSpec.ifk, 0, StyleSpec.ifk.Length);
                break;
        }
        WriteBody(h);
        h.Write(QueryTemplate.iec, 0, QueryTemplate.iec.Length);
        // For example, a wxk value of 12 writes icf(24).
        w = icf(primaryContent.wxk() * 2);
        h.Write(w, 0, w.Length);
        // When bottomMargin is positive, the value written after the separator is topMargin, not
        // bottomMargin.
        if (bottomMargin > 0)
        {
            h.Write(MarginSeparator, 0, MarginSeparator.Length);
            w = icf(topMargin);
            h.Write(w, 0, w.Length);
        }
    }

    /// <summary>
    /// Adds the parent's top and left margins to this block's top margin. For example, top 5 with a
    /// parent at top 10 and left 3 becomes 18. The call is not idempotent: a second call gives 31.
    /// Resolve the parent first so that its own folded-in margins are carried down. With no parent,
    /// nothing changes.
    /// </summary>
    protected internal void ResolveMargins()
    {
        if (parentBlock != null)
        {
            topMargin = topMargin + parentBlock.TopMargin() + parentBlock.LeftMargin();
        }
    }

    public int Depth()
    {
        return depth;
    }

    public void SetDepth(int h)
    {
        depth = h;
    }

    public string GetLabel()
    {
        return label;
    }

    public int Version()
    {
        return version;
    }

    public void SetVersion(int h)
    {
        version = h;
    }

    public int LeftMargin()
    {
        return leftMargin;
    }

    public void SetLeftMargin(int h)
    {
        leftMargin = h;
    }

    public int TopMargin()
    {
        return topMargin;
    }

    public void SetTopMargin(int h)
    {
        topMargin = h;
    }

    public int RightMargin()
    {
        return rightMargin;
    }

    public void SetRightMargin(int h)
    {
        rightMargin = h;
    }

    public int BottomMargin()
    {
        return bottomMargin;
    }

    public void SetBottomMargin(int h)
    {
        bottomMargin = h;
    }

    public BindingRunner GetOwner()
    {
        return owner;
    }

    public void SetOwner(BindingRunner h)
    {
        owner = h;
    }

    public void SetLabel(string h)
    {
        label = h;
    }

    public void SetSection(SectionDefinition h)
    {
        section = h;
    }

    public int GetKind()
    {
        return kind;
    }

    public void SetKind(int h)
    {
        kind = h;
    }

    /// <summary>
    /// Wraps the Page in a new QueryTemplate bound to icc. The QueryTemplate overload below stores
    /// its argument as given.
    /// </summary>
    public void SetSecondaryContent(Page h)
    {
        secondaryContent = new QueryTemplate(icc, h);
    }

    public QueryTemplate GetPrimaryContent()
    {
        return primaryContent;
    }

    public void SetPrimaryContent(QueryTemplate h)
    {
        primaryContent = h;
    }

    public QueryTemplate GetSecondaryContent()
    {
        return secondaryContent;
    }

    public void SetSecondaryContent(QueryTemplate h)
    {
        secondaryContent = h;
    }

    /// <summary>
    /// Defaults to true; AttachInput writes VisibleTag only while this is true.
    /// </summary>
    public bool IsVisible()
    {
        return visible;
    }

    public void SetVisible(bool h)
    {
        visible = h;
    }

    public bool HasFooter()
    {
        return hasFooter;
    }

    public void SetHasFooter(bool h)
    {
        hasFooter = h;
    }

    public int Spacing()
    {
        return spacing;
    }

    public void SetSpacing(int h)
    {
        spacing = h;
    }

    /// <summary>
    /// Controls the object section of AttachInput, including the leading zero for values under 10.
    /// </summary>
    public int LineCount()
    {
        return lineCount;
    }

    public void SetLineCount(int h)
    {
        lineCount = h;
    }

    public ElementBlock GetParentBlock()
    {
        return parentBlock;
    }

    /// <summary>
    /// ResolveMargins reads only this reference; no containment check is made, so a block could be
    /// set as its own parent.
    /// </summary>
    public void SetParentBlock(ElementBlock h)
    {
        parentBlock = h;
    }
}
