using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;
namespace CyraNia.LicenseManager.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.1.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
        public static Settings Default => defaultInstance;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings() { }
    }
}
