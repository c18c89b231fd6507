/*
 * Names where trace output goes, with None as the zero default.
 */
namespace CyraNia.Shared.Common
{
  public enum ICTraceOutputType
  {
    None,
    DebugWindow,
    File,
    EventViewerLog,
  }
}
