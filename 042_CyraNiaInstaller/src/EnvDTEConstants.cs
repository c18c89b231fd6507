/*
 * Holds Visual Studio window-kind GUID strings; ToolboxManager finds the toolbox window by one.
 */
namespace CyraNia.Installer
{
    abstract class EnvDTEConstants
    {
        public const string vsWindowKindToolbox = "{B1E99781-AB81-11D0-B683-00AA00A3EE26}";
        public const string vsWindowKindProperties = "{EEFA5220-E298-11D0-8F78-00A0C9110057}";
    }
}
