/*
 * Provides the decimal overrides for BaseNumberConverter: parsing by culture, parsing with a
 * NumberFormatInfo in Float style, parsing in a radix, and output with "f".
 */
using System;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class DecimalConverter : BaseNumberConverter
    {
        internal override Type GetTargetType() { return typeof(Decimal); }

        internal override object Parse(string v, System.Globalization.CultureInfo culture)
        {
            return Decimal.Parse(v, culture);
        }

        internal override object ParseWithFormat(string v, System.Globalization.NumberFormatInfo format)
        {
            return Decimal.Parse(v, System.Globalization.NumberStyles.Float, format);
        }

        internal override object ParseWithBase(string v, int radix)
        {
            // Radix text is read as a 64-bit integer first, so only radix 2, 8, 10 or 16 works and
            // no fraction can be entered; base-16 "ff" gives 255.
            return (Decimal)Convert.ToInt64(v, radix);
        }

        internal override string FormatValue(object s, System.Globalization.NumberFormatInfo format)
        {
            // "f" uses the format's NumberDecimalDigits, two for the invariant culture, so 3.14159
            // shows as "3.14".
            return ((Decimal)s).ToString("f", format);
        }
    }
}
