using System;
using System.Collections;
using System.IO;

internal sealed class TextWriter2 : ContentWriter {
	private IStreamHolder store;
	private readonly ElementFactory factory;
	private readonly SectionWriter sectionWriter;
	private readonly ArrayList usedIds;
	private bool compact;
	private readonly WriterOptions options;
	private IStreamSink currentItem;
	private static readonly byte[] headerBytes = ByteConverter.sel(StringTable.fvc(-1509996081));
	private static readonly byte[] breakNewlineBytes = ByteConverter.sel(StringTable.fvc(-1509996037));
	private static readonly byte[] newlineBytes = ByteConverter.sel(StringTable.fvc(-1509996044));
	private static readonly byte[] tabBytes = ByteConverter.sel(StringTable.fvc(-1509996064));
	private static readonly byte[] replacementBytes = ByteConverter.sel(StringTable.fvc(-1509996260));
	private static readonly byte[] patternBytes = ByteConverter.sel(StringTable.fvc(-1509996275));
	private static readonly byte[] escapeBytes = ByteConverter.sel(StringTable.fvc(-1509996227));
	private static readonly byte[] hexEscapeBytes = ByteConverter.sel(StringTable.fvc(-1509996235));
	private static readonly byte[] unicodeEscapeBytes = ByteConverter.sel(StringTable.fvc(-1509996254));

	public TextWriter2() : base(null) {
		store = new MemoryState();
		factory = new ElementFactory(this);
		sectionWriter = new SectionWriter(this);
		sectionWriter.InitializeWriters();
		usedIds = new ArrayList();
		options = new WriterOptions(this);
	}

	private static readonly Random idRandom = new Random();
	public override void __n7cc244e3b3abbbba90dbc2a8(Stream stream) {
	}

	/// <summary>
	/// The section tables go first, then the store is given the stream, and only then is the
	/// closing ibz written.
	/// </summary>
	public void WriteHeader(Stream stream) {
		try {
			stream.Write(iby, 0, iby.Length);
			stream.Write(headerBytes, 0, headerBytes.Length);
			sectionWriter.__n7cc244e3b3abbbba90dbc2a8(stream);
			store.SetStream(stream);
			stream.Write(ibz, 0, ibz.Length);
		} catch (IOException) {
			throw;
		}
	}

	/// <summary>
	/// Chooses the store from options.xgv(): 3 gives a file store, 2 memory, 1 null. Any other
	/// value throws, and an IOException while building a store falls back to memory.
	/// </summary>
	public void ResetStore() {
		try {
			switch (options.xgv()) {
				case 3: {
					store = new FileState();

					break;
				}

				case 2: {
					store = new MemoryState();

					break;
				}

				case 1: {
					store = new NullState();

					break;
				}

				default: {
					throw new ArgumentException(StringTable.fvc(-1510137732));
				}
			}
		} catch (IOException) {
			store = new MemoryState();
		}
	}

	/// <summary>
	/// Links are not written here; they are queued on the section writer. Every other item is
	/// written to the current store at once and remembered as the current item.
	/// </summary>
	public void WriteItem(IStreamSink item) {
		try {
			if (item is LinkItem) {
				sectionWriter.AddLink((LinkItem)item);
			} else {
				if (item is ImageItem) {
					((ImageItem)item).ogu(true);
				}

				item.__n7cc244e3b3abbbba90dbc2a8(store.GetStream());
				currentItem = item;
			}
		} catch (IOException) {
		}
	}

	public ElementFactory GetHelper() {
		return factory;
	}

	/// <summary>
	/// Draws random ids until one not in usedIds turns up, so ids are unique per writer. The lock
	/// guards only the shared Random; usedIds itself is not locked.
	/// </summary>
	public int NextId() {
		int id;
		do {
			lock (idRandom) {
				// The upper bound is exclusive, so ids range from 0 to int.MaxValue - 3.
				id = idRandom.Next(int.MaxValue - 2);
			}
		} while (usedIds.Contains(id));

		usedIds.Add(id);
		return id;
	}

	public SectionWriter GetSectionWriter() {
		return sectionWriter;
	}

	/// <summary>
	/// Control characters other than newline and tab become '?'. Backslash and braces get an escape
	/// prefix. Characters above 255, or above 'z' when escapeHighChars is set, are escaped.
	/// </summary>
	public void WriteText(Stream stream, string text, bool useHexEscapes, bool breakLines) {
		if (stream == null) {
			throw new ArgumentException(StringTable.fvc(-1509996197));
		}

		bool escapeHighChars = options.jxq();
		if (text == null) {
			return;
		}

		var length = text.Length;
		if (length == 0) {
			return;
		}

		byte[] newline = null;
		for (var i = 0; i < length; i++) {
			var c = text[i];
			if (c < ' ') {
				if (c == '\n') {
					stream.Write(newline = breakLines ? breakNewlineBytes : newlineBytes, 0, newline.Length);
				} else if (c == '\t') {
					stream.Write(tabBytes, 0, tabBytes.Length);
				} else {
					stream.WriteByte((byte)'?');
				}
			} else {
				switch (c) {
					case '\\':
					case '{':
					case '}': {
						stream.Write(escapeBytes, 0, escapeBytes.Length);
						stream.WriteByte((byte)c);

						break;
					}

					default: {
						// A '$' that begins the full pattern is swapped for the replacement bytes,
						// and the loop skips the rest of the pattern. The length check keeps
						// MatchesAt inside the string.
						if (c == '$' && length - i >= patternBytes.Length && MatchesAt(text, i, patternBytes)) {
							stream.Write(replacementBytes, 0, replacementBytes.Length);
							i += patternBytes.Length - 1;
						} else if (c > 255 || (c > 'z' && escapeHighChars)) {
							// The hex form reads two bytes per character from ImageItem.ogt at
							// offset c * 2. For example, c = 200 reads offset 400.
							if (useHexEscapes && c <= 255) {
								stream.Write(hexEscapeBytes, 0, hexEscapeBytes.Length);
								stream.Write(ImageItem.ogt, c * 2, 2);
							} else {
								stream.Write(unicodeEscapeBytes, 0, unicodeEscapeBytes.Length);
								var digits = ((short)c).ToString();
								for (var j = 0; j < digits.Length; j++) {
									stream.WriteByte((byte)digits[j]);
								}

								stream.WriteByte((byte)'?');
							}
						} else {
							stream.WriteByte((byte)c);
						}

						break;
					}
				}
			}
		}
	}

	private static bool MatchesAt(string text, int index, byte[] pattern) {
		for (var k = 0; k < pattern.Length; k++) {
			if (text[index++] != pattern[k]) {
				return false;
			}
		}

		return true;
	}

	public void SetCompact(bool value) {
		compact = value;
	}

	public bool GetCompact() {
		return compact;
	}

	public WriterOptions GetOptions() {
		return options;
	}

	public IStreamSink GetCurrentItem() {
		return currentItem;
	}

	public void WriteTrailer(Stream stream) {
		if (GetOptions().jxn()) {
			stream.WriteByte((byte)'\n');
		}
	}
}
