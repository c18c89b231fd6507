/*
 * Keeps the state of a scan dialog built on DialogBase: enabled, visible and ready flags, a status
 * message and a progress indicator switch. Each is exposed through a plain getter and setter with
 * no side effects. The default text and the isInitialized flag are static, so every instance
 * shares them.
 */
using bjp;

namespace Scanner.Twain.Dialogs
{
    internal class ScanDialog : DialogBase
    {
        private bool isEnabled;

        private string statusMessage;

        /// <summary>
        /// Starts as an empty string rather than null, so GetDefaultText returns null only after
        /// SetDefaultText is given null.
        /// </summary>
        private static string defaultText = string.Empty;

        /// <summary>
        /// A plain internal field that code in the assembly reads and writes directly, unlike the
        /// other state, which goes through accessors.
        /// </summary>
        internal static bool isInitialized = false;

        private bool isVisible;

        private bool isReady;

        public ScanDialog()
        {
        }

        public static string GetDefaultText()
        {
            return defaultText;
        }

        internal static void SetDefaultText(string text)
        {
            defaultText = text;
        }

        public bool GetIsEnabled()
        {
            return isEnabled;
        }

        public void SetIsEnabled(bool value)
        {
            isEnabled = value;
        }

        public bool GetIsVisible()
        {
            return isVisible;
        }

        public void SetIsVisible(bool value)
        {
            isVisible = value;
        }

        public bool ShowProgressIndicator { get; set; }

        public bool GetIsReady()
        {
            return isReady;
        }

        public void SetIsReady(bool value)
        {
            isReady = value;
        }

        public string GetStatusMessage()
        {
            return statusMessage;
        }

        public void SetStatusMessage(string message)
        {
            statusMessage = message;
        }

        internal void ResetState()
        {
        }

        /// <summary>
        /// Its protected constructor means only derived types can create an instance.
        /// </summary>
        internal abstract class ScanDialogBase
        {
            protected ScanDialogBase()
            {
            }
        }
    }
}
