/*
 * List helpers that overwrite a span of elements in place, plus byte-level helpers that read one
 * newline-terminated line from a stream and write a string as ASCII.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

static class ListExtensions
{
    /// <summary>
    /// Removes as many elements as items yields, then inserts them there, so the list length is
    /// unchanged.
    /// </summary>
    public static void ReplaceRange<V>(this List<V> list, int index, IEnumerable<V> items) { list.RemoveRange(index, items.Count()); list.InsertRange(index, items); }
    public static void ReplaceRangeWithItem<V>(this List<V> list, int index, int count, V insertSingle)
    {
        list.RemoveRange(index, count);
        // A null item only removes the span, shrinking the list by count.
        if (insertSingle != null) list.Insert(index, insertSingle);
    }
}
sealed class TextStreamIO
{
    public static string ReadLine(Stream stram)
    {
        char q; string str = string.Empty;
        // Each byte becomes one char; byte 10 or end of stream stops reading, and the newline is
        // left out.
        for (int ic; (ic = stram.ReadByte()) != 10 && ic != -1; str += q) q = (char)ic;
        return str;
    }
    public static void WriteAscii(string line, FileStream stream)
    {
        // A string from StringTable is appended before the line is encoded.
        line += StringTable.Lookup(-1510139432);
        byte[] bytes = Encoding.ASCII.GetBytes(line);
        stream.Write(bytes, 0, bytes.Length);
    }
}
