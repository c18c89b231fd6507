/*
 * Contract that exposes a resource block and a column option returned as the page.
 */
namespace Pdf.Resources
{
  internal interface Geometry6
  {
    awz.BlockInfo GetResources();
    axk.ColumnOption GetPage();
  }
}
