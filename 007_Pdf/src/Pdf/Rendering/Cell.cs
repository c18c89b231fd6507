/*
 * Contract that renders a path from an image table view, a container and behaviors.
 */
using System.Drawing.Drawing2D;

namespace Pdf.Rendering
{
  internal interface Cell
  {
    void RenderPath(App.Tables2.ImageTableView p0, aom.Container p1, avw.Behavior[] p2);
  }
}
