/*
 * Contract with write-only viewer preferences and a page-layout setter taking a symbol and a
 * column option.
 */
namespace Pdf.Viewer
{
  internal interface ScannerBase
  {
    int ViewerPreferences {set;}

    void SetPageLayout(Pages.Symbol2 p0, axk.ColumnOption p1);
  }
}
