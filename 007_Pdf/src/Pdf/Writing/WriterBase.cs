/*
 * Contract that writes tags with a hashtable, names and text, with paired begin and end group
 * calls.
 */
using System.Collections;

namespace Pdf.Writing
{
  internal interface WriterBase
  {
    void WriteTag(string p0, System.Collections.Hashtable p1);

    void WriteName(string p0);

    void BeginGroup();

    void EndGroup();

    void Text(string str);
  }
}
