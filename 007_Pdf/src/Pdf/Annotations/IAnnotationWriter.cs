/*
 * Annotation contract that takes a symbol target with a token, an integer border width and a grid
 * cell appearance.
 */
using System.Windows.Markup;

namespace Pdf.Annotations
{
  internal interface IAnnotationWriter
  {
    void SetTarget(Pages.Symbol2 p0, avm.TextToken p1);

    void SetBorderWidth(int p0);

    void SetAppearance(Cells.GridCell p0);
  }
}
