namespace CyraNia.LicenseConnection
{
    /// <summary>
    /// The licence values the licence server sends for a signed-in user (UserJoined): the digital
    /// key first, then the licence text.
    /// </summary>
    public class SecurityMessage
    {
        private string digitalKey;
        private string digitalLicense;

        public SecurityMessage(Message message)
        {
            digitalKey = message.Data.Length > 0 ? message.Data[0] : null;
            digitalLicense = message.Data.Length > 1 ? message.Data[1] : null;
        }

        /// <summary>
        /// Key the licence was issued to.
        /// </summary>
        public string DigitalKey { get { return digitalKey; } }

        /// <summary>
        /// The licence text.
        /// </summary>
        public string DigitalLicense { get { return digitalLicense; } }
    }
}
