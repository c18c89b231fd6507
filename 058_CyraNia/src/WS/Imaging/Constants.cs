namespace CyraNia.WS.Imaging
{
    /// <summary>
    /// Constant values of the service.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The scheme of a secure (https) service address, lower case.
        /// </summary>
        public const string ws_protocol_https = "https";
    }
}
