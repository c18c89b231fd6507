/// <summary>
/// Declares the enums, small value types, interfaces and abstract bases that the rest of the plugin
/// layer implements or consumes; no member here has a body, so all behaviour comes from
/// implementers. Several contracts are layered: IIndexedProvider and IIndexedMapper build on
/// IIndexedCounter, which builds on IIndexedAccessor; IIntegerSink joins IIntegerWriter and
/// ICounter; IValueSource and IValueCodec both extend IReadableSource. Enums whose first member is
/// zero default to that member, while those numbered from 1 have no named default.
/// </summary>
internal enum ResolutionUnit {
	Unknown,
	DotsInch,
	DotsCm
}

/// <summary>
/// Being a struct, assignment copies both fields, and default(Dimensions) has Width and Height of
/// 0.
/// </summary>
internal struct Dimensions {
	public int Width;
	public int Height;
}

/// <summary>
/// DefaultMember tells reflection and late-bound callers, such as Type.GetDefaultMembers, to treat
/// a member named Item as this type's default member.
/// </summary>
[System.Reflection.DefaultMember("Item")]
internal sealed class ChannelTable {
	/// <summary>
	/// Jagged array: each plane is a separate array object, so planes may differ in length, and any
	/// slot stays null until it is assigned.
	/// </summary>
	private byte[][] planes;
	private int[] offsets;
	private int count;
}

internal interface IBlockWriter {
	void WriteBlock(BlockSet blocks);

	/// <summary>
	/// The overloads differ in return type as well as parameter: the BlockSet form returns nothing,
	/// while the three-level array form returns a bool to the caller.
	/// </summary>
	bool WriteBlock(byte[][][] blocks);
}

/// <summary>
/// Implementers must also satisfy every member of IReadableSource, so any IValueSource can be
/// passed where an IReadableSource is expected.
/// </summary>
internal interface IValueSource : IReadableSource {
	bool HasValueAt(int index, int value);

	int GetValue(int index);
}

internal interface IValueCodec : IReadableSource, IWritableTarget {
	int ReadCode(int index);

	int ReadCode(int index, int length);

	CodeValue ReadCodeInto(int index, CodeValue target);

	CodeValue DecodeCodeInto(int index, CodeValue target);
}

/// <summary>
/// Because the class is abstract, Instance can only refer to an object of a derived type, and being
/// static readonly it can be assigned only in a static initializer or static constructor.
/// </summary>
internal abstract class NullSentinel {
	public static readonly NullSentinel Instance;
}

internal interface IBlockFilter {
	void Filter(bool enable);

	void Filter(byte[][] source, int sourceOffset, byte[][] target, int targetOffset, int count);

	void Filter();

	void Flush();
}

/// <summary>
/// Copying a Segment copies the owner and payload references, not the objects, so both copies share
/// one CodeTable and one payload array.
/// </summary>
internal struct Segment {
	public CodeTable owner;
	public int offset;
	public byte[] payload;
}

/// <summary>
/// All three fields default to zero; checksum is unsigned, so its range is 0 to 4294967295 rather
/// than a signed int's range.
/// </summary>
internal struct RecordHeader {
	public short version;

	public short flags;

	public uint checksum;
}

internal enum ColorMode {
	RAW,
	RGB
}

internal interface IOptionsFactory {
	OptionSet BuildOptions(System.Collections.IDictionary settings);
}

internal enum PartKind {
	ContentType,
	Digest,
	Signature,
	DigestAlgorithmIdentifier
}

/// <summary>
/// IReadableSource is already inherited through IValueSource; naming it again adds no members, and
/// an implementer satisfies it once.
/// </summary>
internal interface IIndexedReader : IValueSource, IReadableSource {
	void SetCapacity(int capacity);
}

internal interface IAttributeHolder {
	void Begin(string name, System.Collections.Hashtable attributes);

	void Begin(string name);

	void Begin();

	void Commit();

	void Commit(string name);
}

internal interface IDigestProcessor {
	string GetLabel();

	void ApplyOptions(bool forSigning, ByteStream parameters);

	BigNumber[] ParseSegments(byte[] data);

	bool TryMatch(byte[] data, BigNumber first, BigNumber second);
}

internal interface IByteSink {
	void Write(ByteStream stream);

	void WriteByte(byte value);

	void WriteRange(byte[] buffer, int offset, int count);

	int ReadInto(byte[] buffer, int offset);
}

internal interface IMatrixApplier {
	void Transform(BrushBase brush, float m11, float m12, float m21, float m22, float angle);
}

internal interface IChannelCollection : System.Collections.ICollection, System.Collections.IEnumerable {
	void SetItems(System.Collections.IEnumerable items);

	void Add(object item);

	/// <summary>
	/// Overload resolution prefers this form for any argument typed as IEnumerable, including
	/// arrays and strings; Add("ab") binds here rather than to Add(object), so adding a collection
	/// as one item needs a cast to object.
	/// </summary>
	void Add(System.Collections.IEnumerable items);
}

internal enum CompressionMode {
	NONE,
	QUANT,
	HUFF
}

internal enum PlanarConfig {
	UNKNOWN,
	CONTIG,
	SEPARATE
}

/// <summary>
/// Numbering starts at 1, so default(PredictorKind) is 0, which matches no named member, and
/// Enum.IsDefined reports false for it; LengthUnit, SampleType, DitherMethod and ChromaSiting
/// behave the same way.
/// </summary>
internal enum PredictorKind {
	NONE = 1,
	HORIZONTAL = 2,
	FLOATINGPOINT = 3
}

internal interface IFlushable {
	void Finish();
}

/// <summary>
/// Subclasses must supply every property and all three methods; the image description is exposed as
/// plain int values rather than the enums declared nearby.
/// </summary>
internal abstract class PixelInfo : ImageInfoBase {
	public abstract int Width { get; }

	public abstract int Height { get; }

	public abstract int Orientation { get; }

	public abstract int Channels { get; }

	public abstract int BitsPerSample { get; }

	public abstract int SampleFormat { get; }

	/// <summary>
	/// Inside this class and its subclasses the simple name PlanarConfig binds to this int
	/// property, so the enum of the same name has to be written as global::PlanarConfig there.
	/// </summary>
	public abstract int PlanarConfig { get; }

	public abstract int Compression { get; }

	public abstract int Photometric { get; }

	/// <summary>
	/// Copy and Blit take identical parameter lists; source, target and state are typed object, so
	/// an implementation must cast them to the buffer types it handles.
	/// </summary>
	public abstract void Copy(object source, int sourceOffset, int sourceStride, int sourceCount, object target, int targetOffset, int targetStride, int targetCount, object state, int width, int height);

	public abstract void Blit(object source, int sourceOffset, int sourceStride, int sourceCount, object target, int targetOffset, int targetStride, int targetCount, object state, int width, int height);

	public abstract bool IsSupported(int bitsPerSample, int channels, int sampleFormat);
}

internal interface IBlockProcessor {
	void SetOption(bool enable, ByteStream parameters);

	int GetCount();

	byte[] Process(byte[] buffer, int offset, int count);
}

internal interface IFilterFactory {
	Canvas CreateFilter(string name, System.Collections.Hashtable parameters, FilterContext context, FilterOptions options);
}

internal interface IBufferReader {
	void Configure(bool enable, ByteStream parameters);

	void WriteByte(byte value);

	void WriteRange(byte[] buffer, int offset, int count);

	bool TryRead(byte[] buffer);
}

internal interface IDrawCommands {
	void DrawLine(Context context, Arguments arguments);

	void DrawRectangle(Context context, Arguments arguments);

	void StrokePath(Context context, Arguments arguments);

	void FillPath(Context context, Arguments arguments);

	void DrawLine(Context context, Arguments arguments, float width);

	void DrawRectangle(Context context, Arguments arguments, float width);

	void DrawLine(Context context, Arguments arguments, float width, Brush brush);

	void StrokePath(Context context, Arguments arguments, float width);

	void DrawLine(Context context, Arguments arguments, float width, int style, Brush brush);

	void FillPath(Context context, Arguments arguments, float opacity);

	void DrawLine(Context context, Arguments arguments, ColorSpaceInfo colorSpace, string text);
}

internal interface ISceneRenderer {
	void RenderScene(Scene scene, ColorSpaceInfo colorSpace, BrushBase[] brushes);
}

internal interface IDataWriter {
	void WriteBytes(byte[] buffer);

	void WriteLong(long value);

	void WriteBuffer(byte[] buffer);

	void WriteBytes(byte[] buffer, int offset, int count);
}

internal interface IStreamSink : ISection {
	void SetOutput(System.IO.Stream stream);

	void SetOutput(TextWriter2 writer);

	void SetOutput(bool enable);

	void SetOwnsStream(bool ownsStream);
}

internal interface IStreamHolder {
	System.IO.Stream GetStream();

	void SetStream(System.IO.Stream stream);
}

internal interface IStreamCopier {
	int ReadInto(byte[] buffer, int offset, int count, System.IO.Stream stream);

	int ReadFrom(byte[] buffer, int offset, int count, System.IO.Stream stream);

	int ReadNamed(string name, System.IO.Stream stream);
}

internal interface INameProvider {
	string GetName();
}

internal enum LengthUnit {
	NONE = 1,
	INCH = 2,
	CENTIMETER = 3
}

internal enum SampleType {
	UINT = 1,
	INT = 2,
	IEEEFP = 3,
	VOID = 4,
	COMPLEXINT = 5,
	COMPLEXIEEEFP = 6
}

internal enum DitherMethod {
	BILEVEL = 1,
	HALFTONE = 2,
	ERRORDIFFUSE = 3
}

internal interface IStreamLoader {
	void Load(System.IO.Stream stream);
}

internal interface IBufferProcessor {
	string GetName();

	void Initialize(bool forEncoding, ByteStream parameters);

	byte[] DecodeBuffer(byte[] buffer, int offset, int count);

	byte[] EncodeBuffer(byte[] buffer, int offset, int count);
}

internal interface IKernelFilter {
	void ApplyKernel(ImageKernel kernel, float[][] matrix, float[] offsets, int width, int height, BrushBase[] brushes);
}

internal enum ChromaSiting {
	CENTERED = 1,
	COSITED = 2
}

internal interface IIntegerWriter {
	void WriteInt(int value);

	void WriteUnsigned(int value);

	void WriteCount(int count);

	/// <summary>
	/// A call with an int argument binds to WriteInt(int); only a long-typed argument, or a literal
	/// such as 5L, reaches this overload.
	/// </summary>
	void WriteInt(long value);

	void WriteFloat(float value);

	void WriteDouble(double value);
}

internal interface ICounter {
	int ReadCount();

	int ReadIndex(int position);
}

/// <summary>
/// Combines writing through IIntegerWriter with counting and indexed reads through ICounter, so one
/// object serves both directions.
/// </summary>
internal interface IIntegerSink : IIntegerWriter, ICounter {
	int ReadInt();

	void WriteValue(int value);

	void WriteRange(byte[] buffer, int offset, int count);

	void WriteByte(byte value);
}

internal interface ICharDecoder {
	bool TryDecode(int code, int start, int length, char[] output, CharMap[] maps);
}

internal interface IBlockCodec {
	void Configure(bool forEncoding, ByteStream parameters);

	int EncodeByte(byte value, byte[] output, int outputOffset);

	int EncodeBlock(byte[] input, int inputOffset, int count, byte[] output, int outputOffset);

	int EncodeBytes(byte[] output, int outputOffset);

	int EncodeValue(int value);

	int GetOutputSize(int inputLength);
}

internal interface IEntityWriter {
	void WriteEntity(string text);

	void WriteEntity(EntryValue value);

	void WriteEntity(MessageKind kind, EntryValue value);
}

internal interface IStateHolder {
	StateSnapshot CaptureState();

	void RestoreState(StateInput input);

	void RestoreState(StateRecord record);

	void RestoreState(int index);
}

internal interface IBlockCopier {
	void CopyBytes(byte[] source, byte[] target, int offset, int count);

	void CopyItems(BufferSegment[] segments, int[] indices, int count);
}

internal interface IElementWriter {
	void AddEntry(MessageKind kind, EntryValue value);

	void AddCount(int count);

	void AddItem(ItemValue item);
}

internal abstract class CollectionBuilderBase {
	public abstract IChannelCollection CreateCollection();

	public abstract void FillCollection(BuildResult result, Counter first, Counter second, System.Collections.ICollection items);

	public abstract CollectionBuilderBase Clone();
}

/// <summary>
/// IStreamSink already extends ISection, so listing ISection again adds nothing; implementers
/// provide AttachInput alongside every IStreamSink member.
/// </summary>
internal interface IStreamInput : IStreamSink, ISection {
	void AttachInput(System.IO.Stream stream);
}

internal interface ITextSink {
	void WriteLine(string text);
}

/// <summary>
/// A class rather than a struct, so every holder of a FrameInfo reference sees the same field
/// values, and entries stays null until assigned.
/// </summary>
internal sealed class FrameInfo {
	public short flags;

	public int offset;

	public int length;

	public int stride;

	public int rows;

	public int columns;

	public int depth;

	public int pitch;

	public int count;

	public int extra;

	public TileEntry[] entries;
}

/// <summary>
/// Lookup and Lookup2 share one parameter list and are distinguished only by name; both take a
/// target CellValue and return a CellValue.
/// </summary>
internal interface IIndexedProvider : IIndexedCounter, IIndexedAccessor {
	int GetIndex(int position);

	int GetOffset(int position);

	CellValue Lookup2(int row, int column, int depth, CellSlice slice, CellValue target);

	CellValue Lookup(int row, int column, int depth, CellSlice slice, CellValue target);
}

internal interface IBlockStreamCodec {
	void Initialize(bool forEncoding, ByteStream parameters);

	byte ProcessByte(byte value);

	void ProcessBlock(byte[] input, int inputOffset, int count, byte[] output, int outputOffset);
}

internal interface ITextDecoder {
	void Configure(BuildOptions options);

	string GetEncodingName();

	int GetCharCount(byte[] buffer, int offset);

	int GetCharCount(byte[] buffer);
}

internal interface IIntHolder {
	void SetValue(int value);

	int GetValue();
}

internal interface ICharSink {
	void Write(char value);

	void WriteCharRaw(char value);

	void Write(MessageKind kind);

	void Write(ItemSource2 source);
}

internal interface IIntSetter {
	void SetIndex(int index);
}

internal interface IFilterChain {
	bool TryMatchAll(FilterStep[] steps);
}

internal abstract class ImageProcessorBase {
	internal abstract void Apply(byte[] source, byte[] target, byte[] table);

	internal abstract byte[] Apply(short code, byte[] buffer, int offset, int count);

	internal abstract byte[] Apply(short code, byte[] buffer, int offset, int count, ByteSource2 source);

	internal abstract short GetCode();
}

internal interface IIndexedCounter : IIndexedAccessor {
	int GetMin();

	int GetMax();
}

internal interface IIndexedAccessor {
	int GetSize();

	int GetStride();

	int GetRowCount();

	int GetColumnCount();

	int GetDepth();

	int SetSize2(int value);

	int SetSize(int value);

	int SetStride(int value);

	int SetRowCount(int value);

	int SetColumnCount(int value);

	int SetDepth(int value);

	/// <summary>
	/// Resize and the three-argument SetSize take the same rows, columns and depth parameters and
	/// differ only in name.
	/// </summary>
	int Resize(int rows, int columns, int depth);

	/// <summary>
	/// SetSize resolves by argument count and type: SetSize(4) takes one size, SetSize(4, 6) rows
	/// and columns, SetSize(4, 6, 2) adds depth, and the Cell overload returns a Cell.
	/// </summary>
	int SetSize(int rows, int columns, int depth);

	int SetSize(int rows, int columns);

	Cell Resize(Cell cell);

	int SetStride(int value, int index);

	int SetRowCount(int value, int index);

	int SetLevel(int level);

	int GetBlockAt(int index);

	Cell SetSize(Cell cell);

	int GetLevel();
}

/// <summary>
/// ResolveEntry takes a start and a count on top of the row, column, depth and slice that
/// IIndexedProvider's lookups use, and returns the result as an EntryResult.
/// </summary>
internal interface IIndexedMapper : IIndexedCounter, IIndexedAccessor {
	EntryResult ResolveEntry(int row, int column, int depth, CellSlice slice, int start, int count, EntryResult target);
}

/// <summary>
/// Derived classes must override GetItemCount, as it has no base implementation to fall back on.
/// </summary>
internal abstract class ItemCountBase {
	public abstract int GetItemCount();
}
