/*
 * Contract around an integer page mode: a getter, a setter and a HasPageMode check.
 */
using System.Windows.Markup;

namespace Pdf.Layout
{
  internal interface StreamBase
  {
    int GetPageMode();

    bool HasPageMode();

    void SetPageMode(int p0);
  }
}
