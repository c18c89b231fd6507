namespace CyraNia.Environment
{
    using System.ComponentModel;
    using System.Reflection;

    /// <summary>
    /// Run-time licence context of the imaging controls: the licence provider hands the key it
    /// issued back through Key.
    /// </summary>
    public class ImageLicenseContext : LicenseContext
    {
        /// <summary>
        /// Key the licence provider issued in this context.
        /// </summary>
        public string Key { get; set; }
    }

    /// <summary>
    /// Imaging licence context of an application assembly (the controls' fallback when the
    /// default context gave no licence).
    /// </summary>
    public class PritaRiaLicenseContext : ImageLicenseContext
    {
        Assembly m_Assembly;

        public PritaRiaLicenseContext(Assembly LicenseAssembly)
        {
            m_Assembly = LicenseAssembly;
        }
    }

    /// <summary>
    /// Calendar helpers.
    /// </summary>
    public class CalendarEx
    {
        /// <summary>
        /// A new unique key in GUID text form.
        /// </summary>
        public string ToGuidString()
        {
            return System.Guid.NewGuid().ToString();
        }
    }
}
