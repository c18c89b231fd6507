/*
 * Four trace output targets, with None as 0 and the others numbered 1 to 3.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICTraceOutputType
{
	None,
	DebugWindow,
	File,
	EventViewerLog
}
