using System;

namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Print Page Options
    /// </summary>
    public enum ICImagePrintPageOptions
    {
        /// <summary>
        /// Page
        /// </summary>
        Page,
        /// <summary>
        ///  Range
        /// </summary>
        Range,
        /// <summary>
        /// All
        /// </summary>
        All,
        /// <summary>
        /// Selection
        /// </summary>
        Selected,
    }
}
