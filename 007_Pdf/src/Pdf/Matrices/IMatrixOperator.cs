/*
 * Graphics-target contract that appends, prepends or applies an entry; each call returns an entry.
 */
namespace Pdf.Matrices
{
  internal interface IMatrixOperator : apv.IGraphicsTarget
  {
    Entries.ArchiveEntry Append(Entries.ArchiveEntry p0);
    Entries.ArchiveEntry Prepend(Entries.ArchiveEntry p0);
    Entries.ArchiveEntry Apply(Entries.ArchiveEntry p0);
  }
}
