namespace CyraNia.WPF.ImgEdit
{
    /// <summary>
    /// Image comparison orientation
    /// </summary>
    public enum ICPritaRiaareOrientationType
    {
        /// <summary>Left to right</summary>
        LeftToRight,

        /// <summary>Right to left</summary>
        RightToLeft,

        /// <summary>In both directions</summary>
        Both
    }
}
