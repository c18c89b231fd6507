namespace CyraNia.Blazor.Common
{
    /// <summary>
    /// The values are a sequence, not bits, so only one destination is chosen at a time. An unset
    /// field holds None.
    /// </summary>
    public enum ICTraceOutputType
    {
        /// <summary>
        /// Do not log any messages.
        /// </summary>
        None = 0,

        /// <summary>
        /// Output messages to the debugger window.
        /// </summary>
        DebugWindow = 1,

        /// <summary>
        /// Output messages to a log file.
        /// </summary>
        File = 2,

        /// <summary>
        /// Output messages to the machines event viewer log.
        /// </summary>
        EventViewerLog = 3
    }
}
