/*
 * Names OCR engine modes as values 0 to 3, with OEM_DEFAULT last.
 */
namespace CyraNia.Shared.Common
{
  public enum ICImageOCRType
  {
    OEM_TESSERACT_ONLY,
    OEM_CUBE_LSTM_ONLY,
    OEM_CUBE_LSTM_COMBINED,
    OEM_DEFAULT,
  }
}
