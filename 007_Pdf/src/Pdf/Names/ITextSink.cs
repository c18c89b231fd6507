/*
 * Contract that receives text as single entries, named ArrayList lists, or pairs of strings.
 */
using System.Collections;

namespace Pdf.Names
{
  internal interface ITextSink
  {
    void AddEntry(string p0);

    void AddList(string p0, System.Collections.ArrayList p1);

    void AddPair(string p0, string p1);
  }
}
