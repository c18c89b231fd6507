/*
 * Contract for appending or writing single characters, and for writing symbol references and font
 * tokens.
 */
namespace Pdf.Characters
{
  internal interface EncoderBase
  {
    void AppendChar(char p0);

    void WriteChar(char p0);

    void WriteReference(Pages.Symbol2 p0);

    void WriteFont(awh.Token p0);
  }
}
