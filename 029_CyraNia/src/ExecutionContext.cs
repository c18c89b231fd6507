    /*
     * Holds the state of an ExecutionContext: static tables and one LogSink shared by all
     * instances, plus per-instance fields such as a byte buffer with offset and length, bit
     * counters, a reader and an output. The private constructor sets State and Mode, calls
     * ResetState, gives the instance its own IBitSource in window, and creates the shared LogSink
     * if none exists yet.
     */
    using System;
    using System.IO;
    using System.Text;
    internal sealed partial class ExecutionContext : IDisposable
    {
        /// <summary>
        /// Static, so every instance uses the same LogSink; the constructor creates it when no
        /// instance has done so yet.
        /// </summary>
        private static LogSink sharedScratch;

        private static ExecutionContext.CompletionHandler defaultDecoder;

        private static readonly CodeTable[] fixedLengthTable;

        private static readonly CodeTable[] fixedDistanceTable;

        internal static readonly Encoding TextEncoding;

        internal string EntryName;

        internal int EntryIndex;

        internal OptionFlags Header;

        internal uint EntryCrc;

        internal ByteSource4 Reader;

        internal int BitCount;

        internal int BitBuffer;

        internal int WindowPosition;

        internal int WindowSize;

        internal ValueValidator ActiveTable;

        internal int Position;

        internal byte[] Buffer;

        internal int BufferOffset;

        internal int BufferLength;

        internal int BytesRead;

        internal object State;

        internal ExecutionContext.ReadMode Mode;

        internal IBitSource Output;

        private uint crcRegister;

        private uint[] codeLengths;

        private int bitsLeft;

        private short flags;

        private RecordHeader decoderState;

        private int[] headerOffsets;

        private uint[] crcTable;

        private short version;

        private uint compressedSize;

        private uint uncompressedSize;

        private short method;

        private uint timestamp;

        private int entryCount;

        private bool isEncrypted;

        private CodeTable[] lengthTables;

        private int tableIndex;

        private CodeTable currentTable;

        private ExecutionContext.Node pendingState;

        private ValueValidator[] symbolTables;

        private ExecutionContext.Holder phase;

        private IBitSource window;

        private bool finished;

        private Stream baseStream;

        private StreamAdapter2 progress;

        private static readonly uint[] crcLookup;

        private static readonly int[] lengthBase;

        private static readonly int[] distanceBase;

        private static readonly string[] methodNames;

        private static readonly string[] errorMessages;

        private static readonly byte[] PrimaryTable;

        private static readonly byte[] AlternateTable;

        private ExecutionContext()
        {
            // State is typed object, so this stores a boxed int zero rather than leaving it null.
            this.State = 0;
            // Mode starts at the default value of ReadMode.
            this.Mode = default(ExecutionContext.ReadMode);
            this.ResetState();
            // Each context gets its own IBitSource, unlike the static LogSink, and it is assigned
            // after ResetState has run.
            this.window = new IBitSource();
            // The null check makes later constructions reuse the existing LogSink instead of
            // replacing it.
            if (ExecutionContext.sharedScratch == null)
            {
                ExecutionContext.sharedScratch = new LogSink();
            }
        }
    }
