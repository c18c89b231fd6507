using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace CyraNia.Utilities.Compression.Zip
{
    /// <summary>
    /// Reads a zip file through its central directory, which also holds each entry's comment
    /// (the licence dialogs check it); stored and deflated entries can be extracted.
    /// </summary>
    public class ZipStorer : IDisposable
    {
        public struct ZipFileEntry
        {
            public ushort Method;
            public string FilenameInZip;
            public uint FileSize;
            public uint CompressedSize;
            public uint HeaderOffset;
            public DateTime ModifyTime;
            public string Comment;

            public override string ToString()
            {
                return FilenameInZip;
            }
        }

        private Stream m_Stream;

        public static ZipStorer Open(string filename, FileAccess access)
        {
            ZipStorer zip = new ZipStorer();
            zip.m_Stream = new FileStream(filename, FileMode.Open, access);
            return zip;
        }

        /// <summary>
        /// The entries of the central directory, in their stored order; empty when the file has no
        /// end-of-directory record.
        /// </summary>
        public List<ZipFileEntry> ReadCentralDir()
        {
            List<ZipFileEntry> entries = new List<ZipFileEntry>();
            byte[] tail = new byte[(int)Math.Min(m_Stream.Length, 65535 + 22)];
            m_Stream.Seek(-tail.Length, SeekOrigin.End);
            ReadFully(tail);
            int eocd = tail.Length - 22;
            while (eocd >= 0 && BitConverter.ToUInt32(tail, eocd) != 0x06054b50)
                eocd--;
            if (eocd < 0)
                return entries;
            int count = BitConverter.ToUInt16(tail, eocd + 10);
            byte[] dir = new byte[BitConverter.ToUInt32(tail, eocd + 12)];
            m_Stream.Seek(BitConverter.ToUInt32(tail, eocd + 16), SeekOrigin.Begin);
            ReadFully(dir);
            for (int i = 0, pos = 0; i < count && BitConverter.ToUInt32(dir, pos) == 0x02014b50; i++)
            {
                bool utf8 = (BitConverter.ToUInt16(dir, pos + 8) & 0x0800) != 0;
                Encoding encoding = utf8 ? Encoding.UTF8 : Encoding.GetEncoding(437);
                int nameLength = BitConverter.ToUInt16(dir, pos + 28);
                int extraLength = BitConverter.ToUInt16(dir, pos + 30);
                int commentLength = BitConverter.ToUInt16(dir, pos + 32);
                ZipFileEntry entry = new ZipFileEntry();
                entry.Method = BitConverter.ToUInt16(dir, pos + 10);
                entry.ModifyTime = DosTime(BitConverter.ToUInt16(dir, pos + 14), BitConverter.ToUInt16(dir, pos + 12));
                entry.CompressedSize = BitConverter.ToUInt32(dir, pos + 20);
                entry.FileSize = BitConverter.ToUInt32(dir, pos + 24);
                entry.HeaderOffset = BitConverter.ToUInt32(dir, pos + 42);
                entry.FilenameInZip = encoding.GetString(dir, pos + 46, nameLength);
                entry.Comment = encoding.GetString(dir, pos + 46 + nameLength + extraLength, commentLength);
                entries.Add(entry);
                pos += 46 + nameLength + extraLength + commentLength;
            }
            return entries;
        }

        /// <summary>
        /// Writes the entry's content to the stream; false for a compression method other than
        /// stored (0) or deflate (8).
        /// </summary>
        public bool ExtractFile(ZipFileEntry entry, Stream stream)
        {
            if (entry.Method != 0 && entry.Method != 8)
                return false;
            byte[] header = new byte[30];
            m_Stream.Seek(entry.HeaderOffset, SeekOrigin.Begin);
            ReadFully(header);
            m_Stream.Seek(entry.HeaderOffset + 30 + BitConverter.ToUInt16(header, 26) + BitConverter.ToUInt16(header, 28), SeekOrigin.Begin);
            byte[] data = new byte[entry.CompressedSize];
            ReadFully(data);
            if (entry.Method == 0)
            {
                stream.Write(data, 0, data.Length);
            }
            else
            {
                using (DeflateStream inflater = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
                    inflater.CopyTo(stream);
            }
            return true;
        }

        public void Close()
        {
            if (m_Stream != null)
            {
                m_Stream.Dispose();
                m_Stream = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        private void ReadFully(byte[] buffer)
        {
            int read = 0, n;
            while (read < buffer.Length && (n = m_Stream.Read(buffer, read, buffer.Length - read)) > 0)
                read += n;
        }

        private static DateTime DosTime(ushort date, ushort time)
        {
            return new DateTime((date >> 9) + 1980, Math.Max(1, (date >> 5) & 15), Math.Max(1, date & 31),
                time >> 11, (time >> 5) & 63, (time & 31) * 2);
        }
    }
}
