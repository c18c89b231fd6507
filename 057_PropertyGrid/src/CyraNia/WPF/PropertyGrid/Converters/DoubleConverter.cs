/*
 * Supplies the double-specific overrides of BaseNumberConverter: parsing by culture, by
 * NumberFormatInfo in Float style and by radix, and formatting with "g".
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class DoubleConverter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(double); }

        internal override object Parse(string s, System.Globalization.CultureInfo culture)
        {
            return double.Parse(s, culture);         
        }

        internal override object ParseWithFormat(string s, System.Globalization.NumberFormatInfo format)
        {
            return double.Parse(s, System.Globalization.NumberStyles.Float, format);
        }

        internal override object ParseWithBase(string s, int radix)
        {
            // Radix input passes through a 64-bit integer, so only whole values and radix 2, 8, 10
            // or 16 are accepted; base-16 "ff" gives 255.0.
            return (double)Convert.ToInt64(s, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            // "g" picks the shorter of fixed and scientific notation, so 0.00001 formats as
            // "1E-05" and no fixed digit count is imposed.
            return ((double)s).ToString("g", format);
        }
    }
}
