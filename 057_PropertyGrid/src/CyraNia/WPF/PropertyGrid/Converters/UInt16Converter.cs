/*
 * Provides the ushort overrides for BaseNumberConverter: parsing by culture, NumberFormatInfo
 * parsing in Integer style, radix parsing, and "n0" output.
 */
using System;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class UInt16Converter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(ushort); }

        internal override object Parse(string s, System.Globalization.CultureInfo culture)
        {
            return ushort.Parse(s, culture);
        }

        internal override object ParseWithFormat(string s, System.Globalization.NumberFormatInfo format)
        {
            // Values must lie in 0..65535, so "-1" or "70000" throws; group separators are
            // rejected.
            return ushort.Parse(s, System.Globalization.NumberStyles.Integer, format);
        }

        internal override object ParseWithBase(string s, int radix)
        {
            // Convert.ToUInt16 accepts radix 2, 8, 10 or 16; in base 16, "ffff" gives 65535.
            return Convert.ToUInt16(s, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            return ((ushort)s).ToString("n0", format);
        }
    }
}
