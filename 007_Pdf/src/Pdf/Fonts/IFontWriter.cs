/*
 * Graphics-target contract that also takes a font name and a font file path as strings.
 */
namespace Pdf.Fonts
{
  internal interface IFontWriter : apv.IGraphicsTarget
  {
    void SetFontName(string p0);
    void SetFontFile(string p0);
  }
}
