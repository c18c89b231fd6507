/*
 * Provides the ulong overrides for BaseNumberConverter: parsing by culture, NumberFormatInfo
 * parsing in Integer style, radix parsing, and "n0" output.
 */
using System;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class UInt64Converter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(ulong); }

        internal override object Parse(string s, System.Globalization.CultureInfo culture)
        {
            return ulong.Parse(s, culture);
        }

        internal override object ParseWithFormat(string s, System.Globalization.NumberFormatInfo format)
        {
            // A negative number throws, and so does text with group separators such as "1,000",
            // even though FormatValue produces that form.
            return ulong.Parse(s, System.Globalization.NumberStyles.Integer, format);
        }

        internal override object ParseWithBase(string s, int radix)
        {
            // Only radix 2, 8, 10 or 16 is accepted; base-16 input can use the full 64 bits.
            return Convert.ToUInt64(s, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            return ((ulong)s).ToString("n0", format);
        }
    }
}
