/*
 * Wraps a font face and a fixed index as a Paint that can only look up glyphs: GetGlyph and Glyph
 * forward to the face using the stored Index. Every drawing member, Apply and the Brush getter
 * throw through ThrowUnsupported.
 */
using System;

internal sealed class CenteredPaint : Paint
{
    internal FontFace Source;
    internal int Index;

    internal CenteredPaint(FontFace face, Context context, int index)
    {
        Source = face;
        Index = index;
        txu = context;
        tzh = face.GetSource().jpu(index);
        // The first four arguments are 1, 0, 0, 1 and the last two are the negated values read
        // from the entry fetched just above.
        this.tzl(1f, 0f, 0f, 1f, -tzh.__n1456a9ebe7f963abebb1e02f(), -tzh.__n9b029069b2251b623e961487());
        tze = 2;
    }
    public CenteredPaint Self()
    {
        return this;
    }
    public int GetIndex()
    {
        return Index;
    }
    public override void Draw(Canvas canvas, float m11, float m12, float m21, float m22, float dx, float dy)
    {
        ThrowUnsupported();
    }
    public override void Draw(Paint paint, float m11, float m12, float m21, float m22, float dx, float dy)
    {
        ThrowUnsupported();
    }
    public override BrushBase Brush
    {
        get
        {
            // ThrowUnsupported always throws, so the return below is never reached.
            ThrowUnsupported();
            return null;
        }
    }
    internal override GlyphBase GetGlyph(int position)
    {
        // The caller supplies only the position, and the stored Index selects the entry on the
        // face.
        return Source.BuildEntry(Index, position);
    }
    public override void Draw(Outline outline, float width)
    {
        ThrowUnsupported();
    }
    public override void DrawOutline(Outline outline, float width)
    {
        ThrowUnsupported();
    }
    internal override GlyphReference Glyph
    {
        get
        {
            return Source.GetEntryValue(Index);
        }
    }
    public override void Draw(StyleOptions options, float size)
    {
        ThrowUnsupported();
    }
    public override void Apply(Style style)
    {
        ThrowUnsupported();
    }
    internal void ThrowUnsupported()
    {
        // A plain Exception whose message comes from the string table, shared by every unsupported
        // member.
        throw new Exception(StringTable.fvc(-1510153728));
    }
    internal FontFace GetSource()
    {
        return Source;
    }
}
