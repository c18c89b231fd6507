using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// The TWAIN engine's settings, as WIAScanSettings for WIA; the capability values themselves
    /// live in the shared CyraNia.Shared.ImgScan.Twain.Settings.
    /// </summary>
    public class ScanSettings : IScanSettings
    {
        private bool blocking;

        private bool showProgressIndicator;

        private bool raiseFeederEmptyError;

        private bool showUi = true;

        private string outputDirectory = string.Empty;

        /// <summary>
        /// Static: the product name of the source whose capabilities are loaded into Settings.
        /// </summary>
        private static string currentDeviceID = string.Empty;

        private static bool currentDeviceSettingsLoaded;

        private static bool imageAcquireThreadState;

        public static string CurrentDeviceID
        {
            get { return currentDeviceID; }
        }

        public static bool CurrentDeviceSettingsLoaded
        {
            get { return currentDeviceSettingsLoaded; }
            set { currentDeviceSettingsLoaded = value; }
        }

        /// <summary>
        /// True while an acquisition runs; cleared when its transfers are done.
        /// </summary>
        public static bool ImageAcquireThreadState
        {
            get { return imageAcquireThreadState; }
            set { imageAcquireThreadState = value; }
        }

        public bool Blocking
        {
            get { return blocking; }
            set { blocking = value; }
        }

        public bool ShowUi
        {
            get { return showUi; }
            set { showUi = value; }
        }

        public bool ShowProgressIndicator
        {
            get { return showProgressIndicator; }
            set { showProgressIndicator = value; }
        }

        public bool RaiseFeederEmptyError
        {
            get { return raiseFeederEmptyError; }
            set { raiseFeederEmptyError = value; }
        }

        /// <summary>
        /// Folder of file transfers; the file name is appended to it as it stands.
        /// </summary>
        public string OutputDirectory
        {
            get { return outputDirectory; }
            set { outputDirectory = value; }
        }

        /// <summary>
        /// The capability values requested for the scan (the shared Settings.Values).
        /// </summary>
        public TwainValues Values
        {
            get { return Settings.Values; }
        }

        public ScanSettings()
        {
            // Fills the shared Settings only when they are null, so values already set elsewhere
            // are kept.
            if (Settings.CurrentValues == null)
                Settings.CurrentValues = new TwainValues();
            if (Settings.Values == null)
                Settings.Values = new TwainValues();
        }

        internal static void SetCurrentDeviceID(string deviceID)
        {
            currentDeviceID = deviceID;
        }

        /// <summary>
        /// Forgets the loaded device, so the next source loads its capabilities afresh.
        /// </summary>
        public void Reset()
        {
            SetCurrentDeviceID(string.Empty);
            CurrentDeviceSettingsLoaded = false;
        }
    }
}
