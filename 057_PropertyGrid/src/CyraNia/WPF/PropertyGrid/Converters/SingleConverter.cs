/*
 * Provides the float overrides for BaseNumberConverter: parsing by culture, by NumberFormatInfo in
 * Float style and by radix, and output with "f".
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Globalization;
using System.Windows;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class SingleConverter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(Single); }

        internal override object Parse(string s, System.Globalization.CultureInfo culture)
        {
            return Single.Parse(s, culture);
        }

        internal override object ParseWithFormat(string s, System.Globalization.NumberFormatInfo format)
        {
            return Single.Parse(s, System.Globalization.NumberStyles.Float, format);
        }

        internal override object ParseWithBase(string s, int radix)
        {
            // The 64-bit intermediate is rounded to float precision, so 16777217 becomes 16777216,
            // and only radix 2, 8, 10 or 16 is accepted.
            return (Single)Convert.ToInt64(s, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            // "f" uses NumberDecimalDigits, two for the invariant culture, so 2.5 shows as "2.50".
            return ((Single)s).ToString("f", format);
        }
    }
}
