/*
 * Graphics-target contract that combines entries by multiply, concatenate and transform, adjusts
 * integers by scale, rotate and skew, and checks whether the state is the identity or invertible.
 */
using System.Drawing;

namespace Pdf.Graphics
{
  internal interface IGraphicsState : apv.IGraphicsTarget
  {
    Entries.ArchiveEntry Multiply(Entries.ArchiveEntry p0);
    Entries.ArchiveEntry Concatenate(Entries.ArchiveEntry p0);
    Entries.ArchiveEntry Transform(Entries.ArchiveEntry p0);
    int Scale(int p0);
    int Rotate(int p0);
    int Skew(int p0);
    bool IsIdentity();
    bool IsInvertible();
  }
}
