namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image Drawing type
    /// </summary>
    public enum ICImageDrawingType
    {
        /// <summary>
        /// DrawLine
        /// </summary>
        DrawLine,
        /// <summary>
        /// DrawRectangle
        /// </summary>
        DrawRectangle,
    }
}
