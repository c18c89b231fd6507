/*
 * Selects the OCR result format, from None at 0 through UNLV at 8, numbered without gaps.
 */
namespace CyraNia.Blazor.Common
{
    public enum ICImageOCROutputType
    {
        None = 0,
        UTF8 = 1,
        HOCR = 2,
        AlToText = 3,
        TSV = 4,
        LSTMBox = 5,
        Box = 6,
        WordStrBox = 7,
        UNLV = 8
    }
}
