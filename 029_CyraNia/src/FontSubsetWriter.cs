/*
 * Builds a font from glyphs drawn by the caller, limited to single-byte codes 1–255.
 * GetOrCreateGlyph marks a code as used, records its width and, unless colorized, widens a shared
 * bounding box. It caches one GlyphShape per character, and every GlyphShape shares this writer's
 * context and ruleSet. WriteFontDictionary later turns the used codes into a CharProcs dictionary,
 * a Differences encoding and a widths array, then writes the font at the caller's reference. It
 * throws if no glyph was created first. EncodeText and EncodeCode keep only codes that were
 * already registered.
 */
using CyraNia.Utilities;
using System;

internal sealed class FontSubsetWriter : StyleOptions
{
	/// <summary>
	/// One flag per byte code. GetOrCreateGlyph sets it, and CharExists and WriteFontDictionary
	/// read it.
	/// </summary>
	private bool[] usedChars;

	private Context context;

	private float minY;

	private float maxX;

	private float maxY;

	private bool colorized;

	private GlyphWidthTable widths = new GlyphWidthTable();

	private System.Collections.Hashtable glyphs = new System.Collections.Hashtable();

	/// <summary>
	/// NaN means no non-colorized glyph has been added yet, so the first such glyph seeds all four
	/// bounds.
	/// </summary>
	private float minX = float.NaN;

	private RuleSetBuilder ruleSet = new RuleSetBuilder();

	public FontSubsetWriter(Context context, bool colorized)
	{
		this.context = context;
		this.colorized = colorized;
		pge = 5;
		usedChars = new bool[256];
	}

	public BrushBase GetOrCreateGlyph(char c, float width, float llx, float lly, float urx, float ury)
	{
		// Rejects code 0 and anything above 255, so the code always indexes usedChars safely.
		if (c == 0 || c > 'ÿ')
		{
			throw new ArgumentException(StringTable.Lookup(-1509994814) + (int)c + StringTable.Lookup(-1509994766));
		}
		usedChars[(int)c] = true;
		// A cached glyph is returned as it is, and the width and bounds passed on this call are
		// ignored.
		GlyphShape glyph = (GlyphShape)glyphs[c];
		if (glyph != null)
		{
			return glyph;
		}
		// The width is truncated to int, so 556.7 is stored as 556.
		widths.rcy((int)c, (int)width);
		// Colorized glyphs leave the box untouched, and the font is written with an all-zero box
		// for them instead.
		if (!colorized)
		{
			if (float.IsNaN(minX))
			{
				minX = llx;
				minY = lly;
				maxX = urx;
				maxY = ury;
			}
			else
			{
				minX = Math.Min(minX, llx);
				minY = Math.Min(minY, lly);
				maxX = Math.Max(maxX, urx);
				maxY = Math.Max(maxY, ury);
			}
		}
		glyph = new GlyphShape(context, ruleSet, width, llx, lly, urx, ury, colorized);
		glyphs[c] = glyph;
		return glyph;
	}

	public override string[][] GetNameTable()
	{
		return GetDefaultNameTable();
	}

	public override float GetMetricValue(int key, float fontSize)
	{
		return 0f;
	}

	public override string[][] GetDefaultNameTable()
	{
		return new string[][]
		{
			new string[4]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			}
		};
	}

	public override string[][] GetNameEntries()
	{
		return new string[][]
		{
			new string[5]
			{
				StringTable.Lookup(-1510200046),
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			}
		};
	}

	public override int GetEncodedLength(int first, int second)
	{
		return 0;
	}

	public override string GetFamilyName()
	{
		return string.Empty;
	}

	public override void SetFamilyName(string name)
	{
	}

	protected override int[] GetRawCharBounds(int code, string name)
	{
		return null;
	}

	internal override int GetNameIndex(int code, string name)
	{
		return 0;
	}

	public override bool IsSymbolic()
	{
		return false;
	}

	public override bool IsInRange(int first, int second, int value)
	{
		return false;
	}

	internal override void WriteFontDictionary(Context writer, DataBlock reference, object[] parameters)
	{
		// Glyphs were built against the constructor's context, so writing through any other
		// context is rejected.
		if (context != writer)
		{
			throw new ArgumentException(StringTable.Lookup(-1509994997));
		}
		int firstChar = 0;
		while (firstChar < usedChars.Length && !usedChars[firstChar])
		{
			firstChar++;
		}
		if (firstChar == usedChars.Length)
		{
			throw new EncodingException(StringTable.Lookup(-1509994918));
		}
		int lastChar = usedChars.Length - 1;
		// This scan cannot pass firstChar, because that code is known to be used.
		while (lastChar >= firstChar && !usedChars[lastChar])
		{
			lastChar--;
		}
		// charWidths covers every code from firstChar to lastChar, and unused codes keep width 0.
		// codes holds only the used ones. For used codes 65 and 67: charWidths = {w65, 0, w67},
		// codes = {65, 67}, codeCount = 2.
		int[] charWidths = new int[lastChar - firstChar + 1];
		int[] codes = new int[lastChar - firstChar + 1];
		int codeCount = 0;
		int index = 0;
		for (int i = firstChar; i <= lastChar; i++)
		{
			if (usedChars[i])
			{
				codes[codeCount++] = i;
				charWidths[index] = widths.yrb(i);
			}
			index++;
		}
		EncodableVector differences = new EncodableVector();
		AttributeBase charProcs = new AttributeBase();
		// nextCode is the code the next name would implicitly get. A gap adds an explicit number,
		// so codes 65, 66 and 70 produce 65 name65 name66 70 name70.
		int nextCode = -1;
		for (int j = 0; j < codeCount; j++)
		{
			int code = codes[j];
			if (code > nextCode)
			{
				nextCode = code;
				differences.__n3af11667d2ab505573fac8bf(new CodeMessage(nextCode));
			}
			nextCode++;
			int charCode = codes[j];
			string glyphName = GlyphNames.lib(charCode);
			if (glyphName == null)
			{
				// If there is no known glyph name, the name falls back to a prefix followed by the
				// decimal code.
				glyphName = StringTable.Lookup(-1510209132) + charCode;
			}
			MessageKind name = new MessageKind(glyphName);
			differences.__n3af11667d2ab505573fac8bf(name);
			// Each glyph's content becomes its own stream object, and charProcs refers to it under
			// the same name used in differences.
			GlyphBase glyphStream = new GlyphBase(((BrushBase)glyphs[(char)charCode]).tyd((Context)null));
			glyphStream.pil(pgl);
			DataBlock streamReference = writer.lhq(glyphStream).jtk();
			charProcs.phi(name, streamReference);
		}
		AttributeBase font = new AttributeBase(MessageKind.lrs);
		font.phi(MessageKind.mdk, MessageKind.mfj);
		if (colorized)
		{
			font.phi(MessageKind.lrt, new ContentStream(0f, 0f, 0f, 0f));
		}
		else
		{
			font.phi(MessageKind.lrt, new ContentStream(minX, minY, maxX, maxY));
		}
		// This matrix scales glyph units by 1/1000.
		font.phi(MessageKind.lry, new EncodableVector(new float[] { 0.001f, 0f, 0f, 0.001f, 0f, 0f }));
		font.phi(MessageKind.lmq, writer.lhq(charProcs).jtk());
		AttributeBase encoding = new AttributeBase();
		encoding.phi(MessageKind.lpb, differences);
		font.phi(MessageKind.lqe, writer.lhq(encoding).jtk());
		font.phi(MessageKind.lrd, new CodeMessage(firstChar));
		font.phi(MessageKind.lvc, new CodeMessage(lastChar));
		font.phi(MessageKind.mgv, writer.lhq(new EncodableVector(charWidths)).jtk());
		// The mapping table is written only if at least one glyph added rules to the shared
		// ruleSet.
		if (ruleSet.HasRules())
		{
			font.phi(MessageKind.max, writer.lhq(ruleSet.BuildTable()).jtk());
		}
		writer.lhq(font, reference);
	}

	public override GlyphBase GetEmbeddedStream()
	{
		return null;
	}

	internal override byte[] EncodeText(string text)
	{
		// Unregistered characters are dropped and each kept character becomes one byte. The array
		// is trimmed only when something was dropped, so "AxB" with x unregistered yields 2 bytes.
		char[] chars = text.ToCharArray();
		byte[] bytes = new byte[chars.Length];
		int count = 0;
		for (int i = 0; i < chars.Length; i++)
		{
			char c = chars[i];
			if (CharExists(c))
			{
				bytes[count++] = (byte)c;
			}
		}
		if (bytes.Length == count)
		{
			return bytes;
		}
		byte[] result = new byte[count];
		Array.Copy(bytes, 0, result, 0, count);
		return result;
	}

	internal override byte[] EncodeCode(int code)
	{
		if (CharExists(code))
		{
			return new byte[] { (byte)code };
		}
		return new byte[0];
	}

	public override int GetWidth(int code)
	{
		// Throws for codes without a recorded width. The string overload sums these widths, so one
		// unknown character makes the whole call throw.
		if (!widths.rcz(code))
		{
			throw new ArgumentException(StringTable.Lookup(-1509994814) + code + StringTable.Lookup(-1509994883));
		}
		return widths.yrb(code);
	}

	public override int GetWidth(string text)
	{
		char[] chars = text.ToCharArray();
		int total = 0;
		for (int i = 0; i < chars.Length; i++)
		{
			total += GetWidth(chars[i]);
		}
		return total;
	}

	public override int[] GetCharBounds(int code)
	{
		return null;
	}

	public override bool CharExists(int code)
	{
		// Range is checked before indexing, so 0, negative values and 256 or more return false
		// without touching the array.
		if (code <= 0 || code >= 256)
		{
			return false;
		}
		return usedChars[code];
	}

	public override bool SetCharAdvance(int code, int advance)
	{
		return false;
	}
}
