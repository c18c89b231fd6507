/*
 * Declares seven language names as an enum, with missing-documentation warning CS1591 disabled
 * around it.
 */
#pragma warning disable 1591

namespace CyraNia.WPF.Imaging.Annotations
{
    public enum ICImageOCRLanguages
    {
        /// <summary>
        /// English is value zero, so it is the default.
        /// </summary>
        English,
        French,
        Italian,
        German,
        Spanish,
        Dutch,
        Portuguese
    }
}

#pragma warning restore 1591
