// The message resources the annotation files read (their resource files are not in the first
// commit): the plainest working form, each message as its name reads.
namespace CyraNia.Shared
{
    /// <summary>
    /// The property-bag keys of the shape, stamp and text annotations: the names of the engine
    /// annotation properties they stand for.
    /// </summary>
    internal static class Constants
    {
        internal const string LineWidth = "LineWidth";
        internal const string LineColor = "LineColor";
        internal const string Filled = "Fill";
        internal const string FillColor = "FillColor";
        internal const string FillAlpha = "FillTransparency";
        internal const string Data = "Data";
        internal const string Text = "Text";
        internal const string TextAngle = "TextAngle";
        internal const string TextColor = "TextColor";
    }
}

namespace CyraNia.WPF.Imaging
{
    internal static class LocalAppResources
    {
        internal static string Error_Title { get { return "ImgAnnotations"; } }
        internal static string Error_UnknownError { get { return "An error occurred while working on the annotations."; } }
        internal static string Error_InvalidImage { get { return "There is no valid image page for the annotation."; } }
        internal static string Error_DeleteAnnotation { get { return "An error occurred while removing the annotations."; } }
    }
}

namespace CyraNia.Environment.Utilities.Localization
{
    internal static class Localize
    {
        /// <summary>
        /// The message of a key in the user's language; only the messages the annotations show.
        /// </summary>
        internal static string ToUserLocale(string key)
        {
            switch (key)
            {
                case "DisplayLabelError": return "Error";
                case "ErrorMessageGettingAnnotation": return "The annotation could not be read.";
                case "ErrorMessageLoadingAnnotation": return "The annotations could not be loaded.";
                default: return key;
            }
        }
    }
}

internal static class AppResourceLibrary
{
    internal const int IDC_MSG_L_LINE_WIDTH_GT_ZERO = 1;
    internal const int IDC_MSG_L_AC_VALUE_EQ_BETWEEN_0_AND_360 = 2;

    internal static string GetRes(int id)
    {
        switch (id)
        {
            case IDC_MSG_L_LINE_WIDTH_GT_ZERO: return "The line width must be greater than zero.";
            case IDC_MSG_L_AC_VALUE_EQ_BETWEEN_0_AND_360: return "The angle must be between 0 and 360.";
            default: return string.Empty;
        }
    }
}
