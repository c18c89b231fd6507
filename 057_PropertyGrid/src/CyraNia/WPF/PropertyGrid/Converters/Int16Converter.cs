/*
 * Provides the short overrides for BaseNumberConverter: parsing by culture, NumberFormatInfo
 * parsing in Integer style, radix parsing, and "n0" output.
 */
using System;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class Int16Converter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(short); }

        internal override object Parse(string s, System.Globalization.CultureInfo culture)
        {
            return short.Parse(s, culture);
        }

        internal override object ParseWithFormat(string s, System.Globalization.NumberFormatInfo format)
        {
            // Integer style allows only surrounding white space and a leading sign, so "1,000" or
            // "1.5" throws; values must lie in -32768..32767.
            return short.Parse(s, System.Globalization.NumberStyles.Integer, format);
        }

        internal override object ParseWithBase(string s, int radix)
        {
            // Convert.ToInt16 accepts radix 2, 8, 10 or 16; in base 16, "ffff" is read as a bit
            // pattern and gives -1.
            return Convert.ToInt16(s, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            return ((short)s).ToString("n0", format);
        }
    }
}
