/*
 * Describes database-backed image storage: the connection string and the get and set script texts
 * are settable, ExecuteGet returns an object, ExecuteSet takes image bytes, and DatabaseType and
 * DataAccessException are read-only.
 */
using System;
using System.ComponentModel;

namespace CyraNia.Shared.ImgEdit
{
  public interface IDataAccess
  {
    string ConnectionString
    {
      get;
      set;
    }

    string GetValueScript
    {
      get;
      set;
    }

    string SetValueScript
    {
      get;
      set;
    }

    ICImageDataAccessType DatabaseType { get; }

    Exception DataAccessException { get; }

    bool TestConnection();

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    object ExecuteGet();

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    bool ExecuteSet(byte[] ImageData);
  }
}
