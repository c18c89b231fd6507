/*
 * Nests the types for a TIFF header, its directories with their fields, strips and tiles, a value
 * converter, a tag validator and a rational number inside TiffDocument, so outside code names them
 * through the outer class. Byte order moves from a header into a directory when the directory's
 * Header property is assigned, and the directory then answers ByteOrder from its own field. The
 * static constructors prepare shared state once per type: a lock-style object and a null type map
 * for TiffDocument, and for the validator a fixed table that pairs each listed tag with a count
 * and a value type. A field's PaddingBytes picks between two of the field's arrays according to
 * its IsInline flag.
 */
using CyraNia.Utilities;
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;

namespace TiffCodec
{
    /// <summary>
    /// Supports loading, inserting and changing TIFF pages and their directories (IFDs)
    /// </summary>
    internal partial class TiffDocument : IDisposable
    {
        #region Inner Types
        /// <summary>
        /// This class holds the TIFF file header
        /// </summary>
        internal class TiffHeader
        {
            private byte[] buffer;
            /// <summary>
            /// Read and written directly by the ByteOrder property; TiffDirectory.Header takes a
            /// directory's byte order from this value at the moment the header is assigned.
            /// </summary>
            private bqs.TiffByteOrder byteOrder;
            private short version;
            private int firstDirectoryOffset;

            private byte[] headerBytes;
            private byte[] tailBytes;
            private byte[] extraBytes;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffHeader()
            { }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffHeader(byte[] data)
            {
                // All handling of the supplied bytes is left to Read; the parameterless
                // constructor skips that step and leaves every field at its type default.
                Read(data);
            }

            #region Properties

            public byte[] HeaderBytes
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return null; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set { }
            }

            public bqs.TiffByteOrder ByteOrder
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return byteOrder; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { byteOrder = value; }
            }

            public byte[] TailBytes
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return null; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set { }
            }

            public short Version
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return version; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { version = value; }
            }

            public byte[] ExtraBytes
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return null; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }

            public int FirstDirectoryOffset
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return 0; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { firstDirectoryOffset = value; }
            }

            #endregion

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void Read(byte[] value)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public byte[] GetTrailingData()
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void Reset()
            {
            }
        }

        /// <summary>
        /// This class holds one TIFF directory (IFD)
        /// </summary>
        internal class TiffDirectory
        {
            private TiffHeader header;
            private byte[] directoryBytes;
            private List<byte> buffer;
            private int position;
            private short fieldCount;
            private int entryCount;
            private int nextOffset;
            private List<TiffStrip> strips;
            private List<TiffTile> tiles;
            private byte[] stripBytes;
            private TiffHeader sourceHeader;
            /// <summary>
            /// Assigned in the Header setter from the header's ByteOrder and returned by the
            /// ByteOrder getter, so the directory's byte order changes only when a header is
            /// assigned.
            /// </summary>
            private bqs.TiffByteOrder byteOrder;
            private int index;
            private List<TiffField> fields;
            private byte[] pendingBytes;
            private byte[] imageData;
            private byte[] extraBytes;
            private int imageOffset;
            private bool isTiled;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffDirectory(byte[] directory, int startIndex, TiffHeader header)
            {
            }

            #region Properties
            public TiffHeader Header
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    // The assertion carries the message shown; if it lets a null value through,
                    // header is already null when the line two below reads header.ByteOrder, and
                    // that read throws NullReferenceException.
                    Err.Assert(value != null, "TIFF header is not set");
                    header = value;
                    // The directory keeps its own byte order taken at this moment, so a later
                    // assignment to the header's ByteOrder is not seen here until Header is set
                    // again; for example, set Header to h, then assign h.ByteOrder a different
                    // value, and this directory's ByteOrder still returns h's earlier value.
                    byteOrder = header.ByteOrder;
                }
            }

            /// <summary>
            /// The setter is private, so code outside TiffDirectory and its nested types can change
            /// this value only by assigning Header.
            /// </summary>
            public bqs.TiffByteOrder ByteOrder
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return byteOrder; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set
                {
                }
            }

            public int Index
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }

            public List<TiffField> Fields
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return null; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }

            public byte[] DirectoryBytes
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return null; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }

            public short FieldCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return fieldCount; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    fieldCount = value;
                }
            }

            public byte[] StripBytes
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return null; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }

            public int EntryCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return 0; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    entryCount = value;
                }
            }

            public byte[] PendingBytes
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return null; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }

            public int NextOffset
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return 0; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    nextOffset = value;
                }
            }

            public int ImageOffset
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return 0; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }

            public List<TiffStrip> Strips
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
            }

            public List<TiffTile> Tiles
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
            }

            public bool IsTiled
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                { return true; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal set { }
            }

            public byte[] ImageData
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return null; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { }
            }
            #endregion

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private TiffField LookupField(bqz.TiffTag tag)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] AssembleStrips(byte[] data, int[] offsets, int[] counts, int width, int height)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] ExtractRegion(byte[] data, int x, int y, int width, int height)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] CropBytes(byte[] data, int offset, int length)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] GatherStrips(byte[] data, int[] offsets, int[] counts)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private byte[] GetByteRepresentation(byte[] data, int offset)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private byte[] GetShortRepresentation(byte[] data, int offset)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal int SafeAdd(int value, int directoryOffset)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal uint SafeAddUnsigned(uint value, uint directoryOffset)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private int Multiply(int nmemb, int elem_size, string where)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffField FindFieldOf(bqz.TiffTag tag)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffField FindFieldAt(int index)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void RemoveField(bqz.TiffTag fieldName)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SetField(bqz.TiffTag fieldName, bqx.TiffFieldType fieldType, object fieldValue)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffField GetFieldByTag(bqz.TiffTag fieldName)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffField GetFieldByIndex(int index)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffField GetOrAddField(bqz.TiffTag fieldName)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffField GetOrAddFieldAt(int index)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public List<TiffStrip> GetStrips()
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public List<TiffTile> GetTiles()
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SetStrips(List<TiffStrip> value)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int IndexOfStrip(List<TiffStrip> value)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SetTiles(List<TiffTile> value)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int IndexOfTile(List<TiffTile> value)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public byte[] GetDirectoryBytes()
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public byte[] GetBytesAt(int value)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int GetByteCount()
            {
                return 0;
            }

            #region TiffField
            /// <summary>
            /// Holds one TIFF field: IFD Entry
            /// </summary>
            internal class TiffField
            {
                private byte[] entryBytes;
                private byte[] extraBytes;
                private int sourceOffset;
                private bqz.TiffTag tag;
                private bqx.TiffFieldType fieldType;
                private int valueSize;
                private int valueOffset;
                private bqs.TiffByteOrder byteOrder;
                private int valueCount;
                private byte[] tagBytes;
                private byte[] rawEntry;
                private byte[] rawValue;
                private byte[] valueBytes;
                /// <summary>
                /// Chooses which array PaddingBytes returns; a new TiffField starts with false, the
                /// bool default, because the constructor does not assign it.
                /// </summary>
                private bool isInline;

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public TiffField(byte[] value, bqs.TiffByteOrder byteOrder)
                {
                }

                public bqs.TiffByteOrder ByteOrder
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return byteOrder; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set { byteOrder = value; }
                }

                public int ValueCount
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return 0; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    internal set
                    {
                        valueCount = value;
                    }
                }

                public byte[] ValueBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return valueBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set { }
                }

                public int ValueOffset
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return valueOffset; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        valueOffset = value;
                    }
                }

                public bqz.TiffTag Tag
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return tag; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        tag = value;
                    }
                }

                public byte[] RawEntry
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return rawEntry; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public bqx.TiffFieldType FieldType
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return fieldType; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        fieldType = value;
                    }
                }

                public byte[] RawValue
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return rawValue; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public int ValueSize
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return valueSize; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        valueSize = value;
                    }
                }

                public byte[] PaddingBytes
                {
                    // With IsInline true this returns the same array reference that RawValue
                    // returns, and with IsInline false the same one that ExtraBytes returns; for
                    // example, after IsInline = true, PaddingBytes and RawValue both hand back
                    // rawValue.
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return isInline ? rawValue : extraBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public int SourceOffset
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return sourceOffset; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        sourceOffset = value;
                    }
                }

                public bool IsInline
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return isInline; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        isInline = value;
                    }
                }

                public byte[] ExtraBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return extraBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public object Value
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return null; }

                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private int[] GetIntArray(int nmemb, int elem_size)
                {
                    return null;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private short[] GetShortArray(int nmemb, int elem_size)
                {
                    return null;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private byte[] GetByteArray(int nmemb, int elem_size)
                {
                    return null;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private bool IsValueInternal(Type type, object obj)
                {
                    return true;
                }
            }
            #endregion

            internal class TiffStrip
            {
                private byte[] entryBytes;
                private int sampleCount;
                private int stripIndex;
                private byte[] workBytes;
                private int rowCount;
                private int stripLength;
                private bqs.TiffByteOrder byteOrder;
                private int stripOffset;
                private byte[] indexBytes;
                private byte[] decodedBytes;
                private byte[] predictorBytes;
                private byte[] compressedBytes;

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public TiffStrip()
                { }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public TiffStrip(byte[] fieldValue, bqs.TiffByteOrder byteOrder)
                { }

                public bqs.TiffByteOrder ByteOrder
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return byteOrder; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    private set { byteOrder = value; }
                }

                public int StripOffset
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return 0; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        stripOffset = value;
                    }
                }

                public byte[] CompressedBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return compressedBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set { }
                }

                public int RowCount
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return rowCount; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        rowCount = value;
                    }
                }

                public byte[] DecodedBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return decodedBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public int StripIndex
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return stripIndex; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        stripIndex = value;
                    }
                }

                public byte[] PredictorBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return predictorBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public int SampleCount
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return sampleCount; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        sampleCount = value;
                    }
                }

                public byte[] WorkBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return workBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public int StripLength
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return 0; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public byte[] OutputBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return null; }
                }
            }

            internal class TiffTile
            {
                private byte[] entryBytes;
                private int tileIndex;
                private int tileLength;
                private int tileRowCount;
                private int sampleCount;
                private byte[] outputBytes;
                private bqs.TiffByteOrder byteOrder;
                private int tileOffset;
                private byte[] indexBytes;
                private byte[] decodedBytes;
                private byte[] predictorBytes;
                private byte[] compressedBytes;

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public TiffTile()
                { }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public TiffTile(byte[] fieldValue, bqs.TiffByteOrder byteOrder)
                { }

                public bqs.TiffByteOrder ByteOrder
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return byteOrder; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    private set { byteOrder = value; }
                }

                public int TileOffset
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return 0; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        tileOffset = value;
                    }
                }

                public byte[] CompressedBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return compressedBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set { }
                }

                public int TileLength
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return tileLength; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        tileLength = value;
                    }
                }

                public byte[] DecodedBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return decodedBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public int TileIndex
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return tileIndex; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        tileIndex = value;
                    }
                }

                public byte[] TileWidth
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return null; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set { }
                }

                public int TileRowCount
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return tileRowCount; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                        tileRowCount = value;
                    }
                }

                public byte[] PredictorBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return predictorBytes; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public int SampleCount
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return 0; }
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    set
                    {
                    }
                }

                public byte[] OutputBytes
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get { return null; }
                }
            }
        }

        internal class TiffValueConverter
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static string FormatByte(byte value)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static string BytesToString(byte[] value, bqs.TiffByteOrder byteOrder)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] StringToBytes(string value, bqs.TiffByteOrder byteOrder)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static short BytesToShort(byte[] value, bqs.TiffByteOrder byteOrder)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] ShortToBytes(short value, bqs.TiffByteOrder byteOrder)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] IntToBytes(int value, bqs.TiffByteOrder byteOrder)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static int BytesToInt(byte[] value, bqs.TiffByteOrder byteOrder)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] IntToBytesUnsigned(int value, bqs.TiffByteOrder byteOrder)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static float BytesToFloat(byte[] value, bqs.TiffByteOrder byteOrder)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] IntToBytesSigned(int value, bqs.TiffByteOrder byteOrder)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static double BytesToDouble(byte[] value, bqs.TiffByteOrder byteOrder)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] DoubleToBytes(double value, bqs.TiffByteOrder byteOrder)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static float BytesToRationalFloat(byte[] value, bqs.TiffByteOrder byteOrder)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static float RationalToFloat(int numerator, int denominator)
            {
                return 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] FloatToBytes(float value, bqs.TiffByteOrder byteOrder)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] ReverseByteOrder(byte[] value)
            {
                return null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static bool IsValidTagValue(int num)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffValueConverter()
            {
            }
        }
        #endregion

        /// <summary>
        /// Shared by every TiffDocument and left null by the static constructor; it is internal and
        /// not readonly, so other code in the assembly can replace it, and any reader has to allow
        /// for null.
        /// </summary>
        internal static Dictionary<int, Type> TypeMap;
        /// <summary>
        /// Static and readonly, so the one object created in the static constructor is the only
        /// instance for the lifetime of the type and every TiffDocument sees the same object.
        /// </summary>
        private static readonly object SyncRoot;

        private bool isBaseline;
        private byte[] rawData;
        private TiffHeader header;
        private List<TiffDirectory> directories;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal TiffDocument()
        { }

        #region Properties
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsBaselineTIFF(System.Reflection.Assembly assembly)
        {
            return true;
        }

        public byte[] RawData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Gets the TIFF header of the current TIFF.
        /// </summary>
        public TiffHeader Header
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Gets a list of all the directories loaded
        /// </summary>
        public List<TiffDirectory> Directories
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }
        #endregion

        #region Methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadImage(string fileName)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadImage(byte[] TiffImage)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] EncodePage(int pageIndex, bool compress = true, bool preserveLayout = false)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] SaveToBytes()
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InsertPage(TiffDirectory directory, int Index)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AppendPage(TiffDirectory directory)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeletePage(int Index)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TiffDirectory.TiffField FindField(int tagID, int index)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TiffDirectory.TiffField FindFieldByTag(bqz.TiffTag tagName, int index)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetField(TiffDirectory.TiffField field)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TiffDocument Clone()
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Normalize()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] GetImageBytesInternal(Bitmap imageSource, bft.HuffmanTable table)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] GetImageBytesInternal_New(Bitmap imageSource, bft.HuffmanTable table)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] GetImageBytesInternal16bit(Bitmap imageSource)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void LittleToBigEndian(byte[] tiffBytes, int startIndex, int endian, int bitsAllocated)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte[] GetDirectoryEntryByID(int startIndex)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsBaseline(byte[] value)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte[] DecompressBytes(byte[] data, int compression = 4)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte[] ConvertToBytes(Bitmap imageSource)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Bitmap ToBitmap(byte[] TiffImage, int pageIndex = 0)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Bitmap LoadBitmap(Stream imageStream, int pageIndex = 0)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte[] CompressBitmapWith(Bitmap imageSource, bft.HuffmanTable table)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static TiffDocument()
        {
            // The static constructor runs once, before the first use of TiffDocument, and this
            // explicit assignment leaves TypeMap null.
            TypeMap = null;
            // Because SyncRoot is readonly, this is the only place it can be assigned.
            SyncRoot = new object();
        }
        #endregion

        #region Inner Types

        private partial class TiffTagValidator
        {
            /// <summary>
            /// Filled once by the static constructor with one TagDefinition per listed tag; since
            /// the elements are structs, Definitions[i].Count can be changed in place through the
            /// index.
            /// </summary>
            private static TagDefinition[] Definitions;

            public int ImageWidth;
            public int ImageHeight;
            public int BitsPerSample;
            public bgh.SampleWindow Orientation;
            public bft.HuffmanTable Compression;
            public short SamplesPerPixel;
            public bfx.BitReader PlanarConfiguration;
            public int RowsPerStrip;
            public bfz.TiffResolutionUnit ResolutionUnit;
            public bool HasAlpha;
            public bfz.TiffResolutionUnit ExtraResolutionUnit;
            public bft.HuffmanTable Predictor;
            public short FillOrder;
            public bgs.BlockState ResolutionX;
            public int TileCount;
            public int TileLength;
            private bgf.Coefficients coefficients;
            private int componentCount;
            private bgb.TiffTransferFunction transferFunction;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool IsValidName(string value)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindString(string value)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool IsValidRational(bgs.BlockState source, bgs.BlockState target)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool IsValidEntry(bgs.BlockState source, bgs.BlockState target, short count, short constituentIndex, int index, int total)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueSBYTE(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueSSHORT(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueSLONG(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueBYTE(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueSHORT(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueLONG(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static void CalculateMinimum(byte[] properties, int value, byte[] limit, int startIndex, int endianess, int total, int increment, int typeSize)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static void CalculateMaximum(byte[] properties, byte[] value, int startIndex, int endianess, int total, int increment, int typeSize, short constituentIndex, int offset)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static void CalculateMinimum(byte[] properties, int value, byte[] limit, int startIndex, int endianess, int total, int increment, short constituentIndex, int typeSize)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static bool IsConstraintLimitHit(bgs.BlockState source, bgs.BlockState target, gac type, gad constraint, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueFLOAT(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueSFLOAT(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueDOUBLE(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueSDOUBLE(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueRATIONAL(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueSRATIONAL(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueASCII(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueUNDEFINED(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueIFD(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueLONG8(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueSLONG8(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool FindValueIFD8(bgs.BlockState source, bgs.BlockState target, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool CheckSByteValues(bgs.BlockState source, byte[] value, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool CheckSShortValues(bgs.BlockState source, byte[] value, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool CheckSLongValues(bgs.BlockState source, byte[] value, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool CheckByteValues(bgs.BlockState source, byte[] value, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static bool CheckShortValues(bgs.BlockState source, byte[] value, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static bool CheckLongValues(bgs.BlockState source, byte[] value, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool CheckFloatValues(bgs.BlockState source, byte[] value, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool CheckDoubleValues(bgs.BlockState source, byte[] value, int index, int total, short constituentIndex)
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static void ApplyDefinition(bgs.BlockState source, bgs.BlockState target, bgn.FieldTag tag, short count, bgo.TiffValueType type)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static void CopyBytes(byte[] source, byte[] target, int count)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static void CopyShorts(byte[] source, byte[] target, int count)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static void CopyInts(byte[] source, byte[] target, int count)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TiffTagValidator()
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static TiffTagValidator()
            {
                // The table has thirty-three entries, and no tag appears twice. HALFTONEHINTS,
                // DOTRANGE and YCBCRSUBSAMPLING take a count of 2. WHITEPOINT,
                // PRIMARYCHROMATICITIES, YCBCRCOEFFICIENTS, REFERENCEBLACKWHITE and EXTRASAMPLES
                // take -1. Every other tag takes 1, including all the ASCII and DOUBLE tags. The
                // int literals 1, 2 and -1 are constants within the range of short, so they
                // convert implicitly to the constructor's short count parameter.
                Definitions = new TagDefinition[]
                {
                    new TagDefinition(bgn.FieldTag.SUBFILETYPE, 1, bgo.TiffValueType.LONG),
                    new TagDefinition(bgn.FieldTag.THRESHHOLDING, 1, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.DOCUMENTNAME, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.IMAGEDESCRIPTION, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.MAKE, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.MODEL, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.MINSAMPLEVALUE, 1, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.MAXSAMPLEVALUE, 1, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.XRESOLUTION, 1, bgo.TiffValueType.RATIONAL),
                    new TagDefinition(bgn.FieldTag.YRESOLUTION, 1, bgo.TiffValueType.RATIONAL),
                    new TagDefinition(bgn.FieldTag.PAGENAME, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.XPOSITION, 1, bgo.TiffValueType.RATIONAL),
                    new TagDefinition(bgn.FieldTag.YPOSITION, 1, bgo.TiffValueType.RATIONAL),
                    new TagDefinition(bgn.FieldTag.RESOLUTIONUNIT, 1, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.SOFTWARE, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.DATETIME, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.ARTIST, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.HOSTCOMPUTER, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.WHITEPOINT, -1, bgo.TiffValueType.RATIONAL),
                    new TagDefinition(bgn.FieldTag.PRIMARYCHROMATICITIES, -1, bgo.TiffValueType.RATIONAL),
                    new TagDefinition(bgn.FieldTag.HALFTONEHINTS, 2, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.INKSET, 1, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.DOTRANGE, 2, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.TARGETPRINTER, 1, bgo.TiffValueType.ASCII),
                    new TagDefinition(bgn.FieldTag.SAMPLEFORMAT, 1, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.YCBCRCOEFFICIENTS, -1, bgo.TiffValueType.RATIONAL),
                    new TagDefinition(bgn.FieldTag.YCBCRSUBSAMPLING, 2, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.YCBCRPOSITIONING, 1, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.REFERENCEBLACKWHITE, -1, bgo.TiffValueType.RATIONAL),
                    new TagDefinition(bgn.FieldTag.EXTRASAMPLES, -1, bgo.TiffValueType.SHORT),
                    new TagDefinition(bgn.FieldTag.SMINSAMPLEVALUE, 1, bgo.TiffValueType.DOUBLE),
                    new TagDefinition(bgn.FieldTag.SMAXSAMPLEVALUE, 1, bgo.TiffValueType.DOUBLE),
                    new TagDefinition(bgn.FieldTag.STONITS, 1, bgo.TiffValueType.DOUBLE),
                };
            }

            /// <summary>
            /// A mutable value type: assigning one to another variable copies all three fields, and
            /// default(TagDefinition) has Count zero, a count that the table never uses.
            /// </summary>
            internal struct TagDefinition
            {
                public bgn.FieldTag Tag;
                public short Count;
                public bgo.TiffValueType ValueType;

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public TagDefinition(bgn.FieldTag name, short count, bgo.TiffValueType type)
                {
                    Tag = name;
                    Count = count;
                    ValueType = type;
                }
            }
        }

        private class Rational
        {
            public long Numerator;
            public long Denominator;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Rational(double value, long frac = 4096)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return null;
            }
        }
        #endregion
    }
}
