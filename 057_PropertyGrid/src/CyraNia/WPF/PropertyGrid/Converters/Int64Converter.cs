/*
 * Provides the long overrides for BaseNumberConverter: parsing by culture, NumberFormatInfo
 * parsing in Integer style, radix parsing, and "n0" output.
 */
using System;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class Int64Converter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(long); }

        internal override object Parse(string v, System.Globalization.CultureInfo culture)
        {
            return long.Parse(v, culture);
        }

        internal override object ParseWithFormat(string s, System.Globalization.NumberFormatInfo format)
        {
            // Integer style rejects group separators, so "1,000" throws here even though
            // FormatValue writes numbers in that form.
            return long.Parse(s, System.Globalization.NumberStyles.Integer, format);
        }

        internal override object ParseWithBase(string s, int radix)
        {
            // Only radix 2, 8, 10 or 16 is accepted, and base-16 input is read as a 64-bit
            // pattern.
            return Convert.ToInt64(s, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            return ((long)s).ToString("n0", format);
        }
    }
}
