namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image rotation type
    /// </summary>
    
    public enum ICImageRotationTypes
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Left (Counter-clockwise)
        /// </summary>
        Left,
        /// <summary>
        /// Right (Clockwise)
        /// </summary>
        Right,
        /// <summary>
        /// Flip
        /// </summary>
        Flip,
        /// <summary>
        /// Mirror
        /// </summary>
        Mirror,
        /// <summary>
        /// Auto rotate
        /// </summary>
        Auto,
    }
}
