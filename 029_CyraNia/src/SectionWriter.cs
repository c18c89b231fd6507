using System.IO;

internal sealed partial class SectionWriter : ContentWriter {
	private HeaderWriter headerWriter;
	private ColorPalette palette;
	private StringIndex stringIndex;
	private RuleWriter ruleWriter;
	private StyleWriter styleWriter;
	private FooterWriter footerWriter;
	private LinkWriter linkWriter;
	private ImageWriter imageWriter;
	private TrailerWriter trailerWriter;
	private ContentSource firstPage;
	private ContentSource secondPage;
	private static readonly byte[] slotZeroBytes = ByteConverter.sel(StringTable.fvc(-1509996222));
	private static readonly byte[] slotTwoFourBytes = ByteConverter.sel(StringTable.fvc(-1509996163));
	protected internal void InitializeWriters() {
		headerWriter = new HeaderWriter(icc);
		palette = new ColorPalette(icc);
		stringIndex = new StringIndex(icc);
		ruleWriter = new RuleWriter(icc);
		styleWriter = new StyleWriter(icc);
		linkWriter = new LinkWriter(icc);
		imageWriter = new ImageWriter(icc);
		trailerWriter = new TrailerWriter(icc);
		firstPage = new SectionSet(icc, 1);
		secondPage = new SectionSet(icc, 2);
		footerWriter = new FooterWriter(icc);
	}

	/// <summary>
	/// WritePages first runs against a StreamAdapter instead of the output. The tables written next
	/// (strings, colors, styles, rules) may depend on that pass, so the output gets the pages only
	/// at the end.
	/// </summary>
	public override void __n7cc244e3b3abbbba90dbc2a8(Stream stream) {
		try {
			WritePages(new StreamAdapter());
			headerWriter.AttachInput(stream);
			stringIndex.__n923837261e68b8e2a9fe03b4(stream);
			palette.AttachInput(stream);
			styleWriter.__n923837261e68b8e2a9fe03b4(stream);
			ruleWriter.__n923837261e68b8e2a9fe03b4(stream);
			footerWriter.__n7cc244e3b3abbbba90dbc2a8(stream);
			linkWriter.__n7cc244e3b3abbbba90dbc2a8(stream);
			imageWriter.__n6f8eb79b731a9ad5ba51cd41(stream);
			trailerWriter.__n923837261e68b8e2a9fe03b4(stream);
			WritePages(stream);
		} catch (IOException) {
		}
	}

	public void WritePages(Stream stream) {
		try {
			var first = ToSectionSet(firstPage, 1);
			var second = ToSectionSet(secondPage, 2);
			// When either page uses slot zero, the marker is written once and both pages are
			// expanded, so the two pages keep the same slots. The slots two and four check below
			// works the same way.
			if (first.HasSlotZero() || second.HasSlotZero()) {
				stream.Write(slotZeroBytes, 0, slotZeroBytes.Length);
				first.ExpandToSlotZero();
				second.ExpandToSlotZero();
			}

			if (first.HasSlotTwoOrFour() || second.HasSlotTwoOrFour()) {
				stream.Write(slotTwoFourBytes, 0, slotTwoFourBytes.Length);
				first.ExpandToSlotsTwoAndFour();
				second.ExpandToSlotsTwoAndFour();
			}

			// The second page is written before the first, then the trailer's mjt output follows.
			second.__n7cc244e3b3abbbba90dbc2a8(stream);
			first.__n7cc244e3b3abbbba90dbc2a8(stream);
			trailerWriter.mjt(stream);
		} catch (IOException) {
		}
	}

	public int ComputeResourceIndex(QueryTemplate template) {
		return stringIndex.ifc(template);
	}

	public int ComputeRuleIndex(ColorEntry color) {
		return palette.IndexOfColor(color);
	}

	public int ComputeRulesIndex(BindingRunner runner) {
		return ruleWriter.rkt(runner);
	}

	public StyleSpec GetStyle(string name) {
		return styleWriter.ihd(name);
	}

	public void AddRule(BindingRunner runner) {
		ruleWriter.yue(runner);
	}

	public TrailerWriter GetTrailerWriter() {
		return trailerWriter;
	}

	public void AddLink(LinkItem link) {
		linkWriter.miy(link);
	}

	public void SetFirstPage(ContentSource source) {
		firstPage = source;
	}

	public void SetSecondPage(ContentSource source) {
		secondPage = source;
	}

	public void AddStyle(StyleSpec style) {
		styleWriter.ihd(style);
	}

	/// <summary>
	/// A null source gives an empty set. Other sources are copied into a new SectionSet carrying
	/// the given version.
	/// </summary>
	private SectionSet ToSectionSet(ContentSource source, int version) {
		if (source == null) {
			return new SectionSet(icc, version);
		}

		if (source is SectionSet) {
			return new SectionSet(icc, (SectionSet)source, version);
		}

		return source is SectionNode ? new SectionSet(icc, (SectionNode)source, version) : new SectionSet(icc, source, version);
	}

	public RuleWriter GetRulesWriter() {
		return ruleWriter;
	}
}
