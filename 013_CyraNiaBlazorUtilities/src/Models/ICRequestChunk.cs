namespace CyraNia.Blazor.Utilities
{
    /// <summary>
    /// One piece of a string split by ServiceClient.ChunkString. All pieces of one string share ID.
    /// </summary>
    public class ICRequestChunk
    {
        string id;
        string value;
        int state;
        int offset;
        int length;
        bool isBinary;
        int totalLength;
        int totalChunks;
        public string ID { get => id; set => id = value; }
        public string Value { get => value; set => this.value = value; }
        public int State { get => state; set => state = value; }
        public int Offset { get => offset; set => offset = value; }
        public int Length { get => length; set => length = value; }
        public bool IsBinary { get => isBinary; set => isBinary = value; }
        public int TotalLength { get => totalLength; set => totalLength = value; }
        public int TotalChunks { get => totalChunks; set => totalChunks = value; }
    }
}
