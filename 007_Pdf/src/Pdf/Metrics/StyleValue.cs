/*
 * Contract for a display name, a locale, and drawing text with a font dictionary and two floats.
 */
namespace Pdf.Metrics
{
  internal interface StyleValue
  {
    string GetDisplayName();

    string DrawText(string p0, atz.FontDictionaryBase p1, float p2, float p3);

    string GetLocale();
  }
}
