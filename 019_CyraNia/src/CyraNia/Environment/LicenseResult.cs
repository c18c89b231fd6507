namespace CyraNia.Environment
{
    /// <summary>
    /// Result of a licence comparison (ApplicationSecurity.ObjectEquals).
    /// </summary>
    public class LicenseResult
    {
        /// <summary>
        /// Whether the licences match.
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// What did not match; empty when Status is true.
        /// </summary>
        public string ErrorDescription { get; set; }
    }
}
