namespace CyraNia.Environment.Asp
{
    using System;
    using System.ComponentModel;
    using System.IO;

    /// <summary>
    /// Script licence of an ASP.NET control: the licence text shipped with the site's scripts
    /// (Scripts\&lt;control&gt;.lic in the application folder), as the licence server judges it.
    /// </summary>
    public static class ScriptLicenseChecker
    {
        public static bool CheckScriptLicense(Type type, object instance)
        {
            return Verify(instance, ReadFile(Path.Combine("Scripts", type.Name + ".lic")));
        }

        /// <summary>
        /// Text of a licence file under the application folder; null when there is none.
        /// </summary>
        internal static string ReadFile(string RelativePath)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RelativePath);
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        /// <summary>
        /// Only the licence server grants: the text holds when the server answers for it.
        /// </summary>
        internal static bool Verify(object Instance, string LicenseText)
        {
            if (string.IsNullOrEmpty(LicenseText))
                return false;
            ApplicationSecurity security = new ApplicationSecurity(Instance, LicenseText);
            security.VerifyLicense();
            return security.HasValidApplication;
        }
    }

    /// <summary>
    /// Assembly licence: the licence key the application saved for the control type in its
    /// compiled licences (the running licence context), as the licence server judges it.
    /// </summary>
    public static class AssemblyLicenseChecker
    {
        public static bool CheckAssemblyLicense(Type type, object instance)
        {
            return ScriptLicenseChecker.Verify(instance, LicenseManager.CurrentContext.GetSavedLicenseKey(type, null));
        }
    }

    /// <summary>
    /// Web application licence: the licence text kept in the site's data folder
    /// (App_Data\&lt;control&gt;.lic), as the licence server judges it.
    /// </summary>
    public static class WebLicenseChecker
    {
        public static bool CheckWebLicense(Type type)
        {
            return ScriptLicenseChecker.Verify(null, ScriptLicenseChecker.ReadFile(Path.Combine("App_Data", type.Name + ".lic")));
        }
    }
}
