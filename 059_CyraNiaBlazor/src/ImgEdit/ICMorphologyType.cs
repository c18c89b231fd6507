namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Morphology type
    /// </summary>
    public enum ICMorphologyType
    {
        /// <summary>
        /// Dilation
        /// </summary>
        Dilation = 0,
        /// <summary>
        /// Erosion
        /// </summary>
        Erosion = 1,
    }

}
