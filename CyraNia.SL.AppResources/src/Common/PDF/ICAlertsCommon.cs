namespace CyraNia.SL.AppResources.Common.PDF
{
    /// <summary>
    /// Alert texts shared by the Silverlight controls.
    /// </summary>
    public static class ICAlertsCommon
    {
        public static string Title_ImageView { get { return "Image View"; } }

        public static string ICErrorMessage_LicenseVerificationFailed { get { return "The license could not be verified."; } }

        public static string ICErrorMessage_ConnectionNotCompleted { get { return "The connection to the image service is not completed."; } }
    }
}
