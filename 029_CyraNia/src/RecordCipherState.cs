/*
 * Computes a keyed digest for each record and ties it to a running sequence number, the record
 * type and the length. StreamCipher is keyed once from a slice of a larger array.
 */
using System.IO;

internal sealed class RecordCipherState
{
    long sequenceNumber;
    StreamCipher mac;

    internal RecordCipherState(HashAlgorithm algorithm, byte[] keyData, int keyOffset, int keyLength)
    {
        mac = new StreamCipher(algorithm);
        ByteSource key = new ByteSource(keyData, keyOffset, keyLength);
        mac.__n581d3e10c0d0dd8f87c9bec0(key);
        // The first sealed record uses sequence 0.
        sequenceNumber = 0;
    }

    internal int GetBlockSize()
    {
        return mac.__n581d3e10c0d0dd8f87c9bec0();
    }

    internal byte[] Seal(short recordType, byte[] data, int offset, int count)
    {
        try
        {
            // The capacity is only a starting size; the stream grows as needed.
            MemoryStream memoryStream = new MemoryStream(13 + count);
            // The number is read, then incremented before anything is written, so each call uses a
            // new number even if a later step fails.
            long readObjectNumber = sequenceNumber;
            long newObjectNumber = readObjectNumber + 1;
            sequenceNumber = newObjectNumber;
            BinaryWriterHelper.pmg(readObjectNumber, memoryStream);
            BinaryWriterHelper.pmg(recordType, memoryStream);
            BinaryWriterHelper.yic(memoryStream);
            BinaryWriterHelper.pmg(count, memoryStream);
            // The header fields come before the data, so the same data under a different sequence
            // number or type gives a different result.
            memoryStream.Write(data, offset, count);
            byte[] Data = memoryStream.ToArray();
            mac.__n581d3e10c0d0dd8f87c9bec0(Data, 0, Data.Length);
            byte[] results = new byte[mac.__n581d3e10c0d0dd8f87c9bec0()];
            mac.__n581d3e10c0d0dd8f87c9bec0(results, 0);
            mac.__n581d3e10c0d0dd8f87c9bec0();
            return results;
        }
        catch (System.IO.IOException)
        {
            // IO failures while building the input are raised as InvalidOperationException.
            throw new System.InvalidOperationException(StringTable.fvc(-1510042750));
        }
    }
}
