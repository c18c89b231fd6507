/*
 * Names OCR output layouts, with None as the zero default value.
 */
namespace CyraNia.Shared.Common
{
  public enum ICImageOCROutputType
  {
    None,
    UTF8,
    HOCR,
    AlToText,
    TSV,
    LSTMBox,
    Box,
    WordStrBox,
    UNLV,
  }
}
