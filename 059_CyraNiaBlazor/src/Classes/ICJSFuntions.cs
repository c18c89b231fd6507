namespace CyraNia.Blazor.Classes
{
    /// <summary>
    /// Names of the scan script's functions. JSCoreObjectName.addVirtualScriptTag loads the script
    /// from imgScanSourcePath and hands back its module; the others are that module's exports.
    /// </summary>
    public static class ICJSFuntions
    {
        public const string JSCoreObjectName = "ICCyraNiaCore";
        public const string addVirtualScriptTag = "addVirtualScriptTag";
        public const string imgScanSourcePath = "./_content/CyraNia.Blazor.UI/scripts/imgScanInterface.js";
        public const string imgScanInitialize = "imgScanInitialize";
        public const string imgScanOpenConnection = "imgScanOpenConnection";
        public const string imgScanCloseConnection = "imgScanCloseConnection";
        public const string imgScanGetVersion = "imgScanGetVersion";
        public const string imgScanGetScanners = "imgScanGetScanners";
        public const string imgScanSetActiveSource = "imgScanSetActiveSource";
        public const string imgScanGetCMDDeviceSettings = "imgScanGetCMDDeviceSettings";
        public const string imgScanSetCMDDeviceSettings = "imgScanSetCMDDeviceSettings";
        public const string imgScanGetTwainSettings = "imgScanGetTwainSettings";
        public const string imgScanSetTwainSettings = "imgScanSetTwainSettings";
        public const string imgScanGetWIASettings = "imgScanGetWIASettings";
        public const string imgScanSetWIASettings = "imgScanSetWIASettings";
        public const string imgScanSetDeviceDriver = "imgScanSetDeviceDriver";
        public const string imgScanSetReceivImageInChunks = "imgScanSetReceivImageInChunks";
        public const string imgScanTriggerScanner = "imgScanTriggerScanner";
        public const string imgScanForceStop = "imgScanForceStop";
        public const string imgScanGetScanChunks = "imgScanGetScanChunks";
    }
}
