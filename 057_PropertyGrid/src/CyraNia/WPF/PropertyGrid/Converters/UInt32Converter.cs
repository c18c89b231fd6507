/*
 * Provides the uint overrides for BaseNumberConverter: parsing by culture, NumberFormatInfo
 * parsing in Integer style, radix parsing, and "n0" output.
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class UInt32Converter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(uint); }

        internal override object Parse(string s, System.Globalization.CultureInfo culture)
        {
            return uint.Parse(s, culture);
        }

        internal override object ParseWithFormat(string s, System.Globalization.NumberFormatInfo format)
        {
            // Values must lie in 0..4294967295, so a negative number throws, and so does grouped
            // text such as "1,000".
            return uint.Parse(s, System.Globalization.NumberStyles.Integer, format);
        }

        internal override object ParseWithBase(string s, int radix)
        {
            // Only radix 2, 8, 10 or 16 is accepted; in base 16, "ffffffff" gives 4294967295.
            return Convert.ToUInt32(s, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            // "n0" groups digits with no decimals, so 4294967295 shows as "4,294,967,295" with the
            // invariant format.
            return ((uint)s).ToString("n0", format);
        }
    }
}
