using System;

namespace CyraNia.WPF.Utilities
{
    /// <summary>
    /// Conversions between WPF and System.Drawing values, and slider value text (written from
    /// the WPF parts' callers).
    /// </summary>
    public static class ConvertExtensions
    {
        public static System.Drawing.Color ToGDIColor(this System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static System.Windows.Media.Color ToMediaColor(this System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Device-independent units taken as pixels, rounded to the nearest whole one.
        /// </summary>
        public static System.Drawing.Point ToGDIPoint(this System.Windows.Point point)
        {
            return new System.Drawing.Point((int)Math.Round(point.X), (int)Math.Round(point.Y));
        }

        public static System.Drawing.Size ToGDISize(this System.Windows.Size size)
        {
            return new System.Drawing.Size((int)Math.Round(size.Width), (int)Math.Round(size.Height));
        }

        /// <summary>
        /// A value as the nearest whole number, e.g. an image pixel from a zoomed position.
        /// </summary>
        public static int ToInt(this double value)
        {
            return (int)Math.Round(value);
        }

        /// <summary>
        /// A slider value as whole-number text, e.g. 12.6 as "13".
        /// </summary>
        public static string ToIntFormat(double value)
        {
            return ((int)Math.Round(value)).ToString();
        }
    }
}
