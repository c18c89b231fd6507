/*
 * Contract that renders an image from a table element, float arrays, two integers and behaviors.
 */
using System.Drawing.Drawing2D;

namespace Pdf.Imaging
{
  internal interface Font2
  {
    void RenderImage(Core.Tables.TableElement p0, float[][] p1, float[] p2, int p3, int p4, avw.Behavior[] p5);
  }
}
