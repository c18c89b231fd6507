using System;

namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Save Page Options
    /// </summary>
    public enum ICImageSavePageOptions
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
    }
}
