/*
 * A single glyph's content stream for FontSubsetWriter. The constructor writes an opening operator
 * into the inherited PathBuilder. In colorized mode it writes only the width, and otherwise the
 * width followed by the bounding box. Mapping exposes the ruleSet shared with the writer.
 * WriteOutline refuses non-colorized drawing unless the canvas checks pass. Clone copies txu, txv,
 * the ruleSet and the colorized flag.
 */
using CyraNia.Utilities;

internal sealed partial class GlyphShape : BrushBase
{
	private RuleSetBuilder ruleSet;

	private bool colorized;

	internal GlyphShape(Context context, RuleSetBuilder ruleSet, float width, float llx, float lly, float urx, float ury, bool colorized)
		: base(context)
	{
		this.ruleSet = ruleSet;
		this.colorized = colorized;
		if (colorized)
		{
			PathBuilder.qvu(width).qvo(StringTable.Lookup(-1509995113));
		}
		else
		{
			PathBuilder.qvu(width).qvo(StringTable.Lookup(-1509995136)).qvu(llx).qvp(' ')
				.qvu(lly)
				.qvp(' ')
				.qvu(urx)
				.qvp(' ')
				.qvu(ury)
				.qvo(StringTable.Lookup(-1509995074));
		}
	}

	internal override RuleSetBuilder Mapping()
	{
		return ruleSet;
	}

	public override void WriteOutline(Canvas canvas, float a, float b, float c, float d, float e, float f, bool inline)
	{
		// Non-colorized glyphs throw unless wtl() is true and wsj() is either 1 or above 255.
		if (!colorized && (!canvas.wtl() || (canvas.wsj() != 1 && canvas.wsj() <= 255)))
		{
			throw new EncodingException(StringTable.Lookup(-1509995083));
		}
		base.WriteOutline(canvas, a, b, c, d, e, f, inline);
	}

	public BrushBase Clone()
	{
		GlyphShape copy = new GlyphShape();
		copy.txu = txu;
		copy.txv = txv;
		copy.ruleSet = ruleSet;
		copy.colorized = colorized;
		return copy;
	}
}
