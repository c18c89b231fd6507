/*
 * Sets how coarse a keyword result is: None is 0, then Characters, Word and Line are 1 to 3.
 */
namespace CyraNia.Blazor.ImgAnnotations
{
    public enum ICKeywordResultType
    {
        None = 0,
        Characters = 1,
        Word = 2,
        Line = 3,
    }
}
