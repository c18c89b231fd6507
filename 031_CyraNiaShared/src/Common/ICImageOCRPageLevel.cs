/*
 * Names OCR result levels, block to symbol as 0 to 4, then RIL_NOTSUPPORTED as 5.
 */
namespace CyraNia.Shared.Common
{
  public enum ICImageOCRPageLevel
  {
    RIL_BLOCK,
    RIL_PARA,
    RIL_TEXTLINE,
    RIL_WORD,
    RIL_SYMBOL,
    RIL_NOTSUPPORTED,
  }
}
