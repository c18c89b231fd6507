namespace CyraNia.Resources.Constants
{
    /// <summary>
    /// ImgScan's product identifier (missing from the first commit; written from its callers).
    /// </summary>
    internal static class Imaging_Constants
    {
        internal const string CommProductID = "ImgScan";
    }

    /// <summary>
    /// The names and messages ImgScan reports its errors and licence dialogs with (missing from the
    /// first commit; written from its callers).
    /// </summary>
    internal static class LicenseSetInfo
    {
        internal const string ImageControlName = "ImgScan";
        internal const string SourceClickName = "SelectSource";
        internal const string SourceName = "IsSourceActive";
        internal const string AcquireName = "Acquire";
        internal const string PrefixException = "The file name prefix cannot be longer than 3 characters.";
        internal const string ExceptionMessageBoxText = "No licence key was found for this component.";
        internal const string LicenseDevExcMessage = "The licence key is not valid for this component.";
        internal const string DevWarningText = "The machine key could not be read: the component cannot be used at design time.";
    }
}

namespace CyraNia.Win32.Imaging
{
    /// <summary>
    /// The designer's editor of the Registration (machine key) property (missing from the first
    /// commit). The key is read-only: the editor leaves the value as it is.
    /// </summary>
    internal sealed class RegKeyStringEditor : System.Drawing.Design.UITypeEditor
    {
    }
}
