/*
 * Supplies the byte-specific overrides that BaseNumberConverter declares: parsing by culture,
 * parsing with a NumberFormatInfo, parsing in a given radix, and formatting with "n0".
 */
using System;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class ByteConverter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(byte); }

        internal override object Parse(string s, System.Globalization.CultureInfo culture)
        {
            return Byte.Parse(s, culture);
        }

        internal override object ParseWithFormat(string s, System.Globalization.NumberFormatInfo format)
        {
            // Float style admits a decimal point and an exponent, but the result must still be a
            // whole number in 0..255, so "2.5" and "300" throw.
            return byte.Parse(s, System.Globalization.NumberStyles.Float, format);
        }

        internal override object ParseWithBase(string s, int radix)
        {
            // Convert.ToByte accepts only radix 2, 8, 10 or 16; in base 16, "ff" gives 255.
            return Convert.ToByte(s, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            return ((System.Byte)s).ToString("n0", format);
        }
    }
}
