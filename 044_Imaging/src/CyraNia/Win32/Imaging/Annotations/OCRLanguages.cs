namespace CyraNia.Win32.Imaging.Annotations
{
    /// <summary>
    /// Enumerated type containing all available OCR languages.
    /// </summary>
    public enum ICImageOCRLanguages
    {
        /// <summary>
        /// English
        /// </summary>
        English,
        /// <summary>
        /// French
        /// </summary>
        French,
        /// <summary>
        /// Italian
        /// </summary>
        Italian,
        /// <summary>
        /// German
        /// </summary>
        German,
        /// <summary>
        /// Spanish
        /// </summary>
        Spanish,
        /// <summary>
        /// Dutch
        /// </summary>
        Dutch,
        /// <summary>
        /// Portuguese
        /// </summary>
        Portuguese
    }

    /// <summary>
    /// Enumerated type containing the available OCR recognition options.
    /// </summary>
    public enum ICImageOCRType
    {
        /// <summary>
        /// Alfanumeric character recognition option.
        /// </summary>
        Alfanumeric,
        /// <summary>
        /// Numeric character recognition option.
        /// </summary>
        Numeric
    }
}
