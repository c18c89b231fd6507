/*
 * Names keyword match granularity: none, characters, word or line, numbered 0 to 3.
 */
namespace CyraNia.Shared.ImgAnnotations
{
  public enum ICKeywordResultType
  {
    None,
    Characters,
    Word,
    Line,
  }
}
