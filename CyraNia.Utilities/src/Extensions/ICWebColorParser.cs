using System.Drawing;

namespace CyraNia.Utilities.Extensions
{
    public enum ICWebColor
    {
        White
    }

    /// <summary>
    /// The web (HTML) form of a colour, as the imaging service's requests carry it.
    /// </summary>
    public static class ICWebColorParser
    {
        public static string GetColorString(ICWebColor color)
        {
            return ColorTranslator.ToHtml(Color.FromName(color.ToString()));
        }
    }
}
