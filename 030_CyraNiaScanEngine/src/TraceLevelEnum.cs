/*
 * Trace verbosity levels, int-based, rising from None = 0 to Full = 3.
 */
namespace CyraNia.ScanEngine
{
    #region Trace Level

    public enum TraceLevelEnum
    {
        None = 0,
        Error = 1,
        Information = 2,
        Full = 3,
    }

    #endregion
}
