/*
 * Provides the int overrides for BaseNumberConverter: parsing by culture, NumberFormatInfo parsing
 * in Integer style, radix parsing, and "n0" output.
 */
using System;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class Int32Converter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(int); }

        internal override object Parse(string v, System.Globalization.CultureInfo culture)
        {
            return int.Parse(v, culture);
        }

        internal override object ParseWithFormat(string s, System.Globalization.NumberFormatInfo format)
        {
            return int.Parse(s, System.Globalization.NumberStyles.Integer, format);
        }

        internal override object ParseWithBase(string s, int radix)
        {
            // In base 16, "ffffffff" is read as the two's-complement bit pattern and gives -1;
            // only radix 2, 8, 10 or 16 is accepted.
            return Convert.ToInt32(s, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            // "n0" adds group separators and no decimals, so 1234567 shows as "1,234,567" with the
            // invariant format.
            return ((int)s).ToString("n0", format);
        }
    }
}
