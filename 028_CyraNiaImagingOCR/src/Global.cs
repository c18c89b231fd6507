namespace CyraNia.Imaging.OCR
{
        /// <summary>
        /// Texts and markers of the OCR assembly.
        /// </summary>
        internal static class Global
        {
                public const string EvaluationOrDeployedVersionText = "This OCR component is an evaluation version or is not called by a deployed CyraNia application.";

                /// <summary>
                /// The marker in an assembly's full name from which ImageOCR compares 31 characters
                /// of its caller's name with its own: "PublicKeyToken=" and the 16 hex digits of the
                /// token, as the licence manager's caller check (027 Core.IsAllowed) takes them. Only
                /// a caller signed with the product's key passes; an unsigned one ("PublicKeyToken=null")
                /// is refused.
                /// </summary>
                public const string EvaluationOrDeployedVersionCodeLevel9 = "PublicKeyToken=";

                public const string LanguagesPathIsEmpty = "The OCR languages path is not set.";

                public static readonly string LanguagesPathEnd = System.IO.Path.DirectorySeparatorChar.ToString();

                public const string LanguagesDirectoryDoesNotExists = "The OCR languages directory does not exist.";

                public const string SupportedLibrariesNotFound = "The OCR language files are not found in the OCR languages path.";

                public const string OCRLineEndsWithLineFeed = "\r\n";

                public const string OCRWordEndsWithSpace = " ";
        }
}
