/*
 * Declares an orientation choice: left-to-right, right-to-left, or both.
 */
namespace CyraNia.Shared.ImgEdit
{
    public enum ICPritaRiaareOrientationType
    {
        LeftToRight,

        RightToLeft,

        /// <summary>
        /// Both has value 2, not a bitwise combination of the other two.
        /// </summary>
        Both
    };

}
