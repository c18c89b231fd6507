namespace CyraNia.SL.AppResources
{
    /// <summary>
    /// Alert texts of the Silverlight image viewer (ImgEdit).
    /// </summary>
    public static class ICImageViewAlerts
    {
        public static string Title_ImageView { get { return "Image View"; } }

        public static string ICErrorMessage_CloseDocument { get { return "The document could not be closed."; } }

        public static string ICErrorMessage_NotLicensed { get { return "This component is not licensed."; } }

        public static string ICErrorMessage_PublicKeyFileNotFound { get { return "The public key file was not found."; } }

        public static string ICErrorMessage_RequestIdentity { get { return "The identity could not be requested from the license server."; } }
    }
}
