using System.Drawing;
using System.Globalization;

namespace CyraNia.WS.Imaging
{
    /// <summary>
    /// Converts the colours the clients send as text.
    /// </summary>
    public static class ColorConverter
    {
        /// <summary>
        /// The colour of a "#AARRGGBB" value, the form the Silverlight editor sends its colours in.
        /// </summary>
        public static Color ToColor(string value)
        {
            return Color.FromArgb(int.Parse(value.TrimStart('#'), NumberStyles.HexNumber));
        }
    }
}
