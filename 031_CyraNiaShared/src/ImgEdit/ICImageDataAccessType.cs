/*
 * Names database kinds, the type returned by IDataAccess.DatabaseType.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageDataAccessType
  {
    MSSQL,
    MySQL,
    SQLite,
  }
}
