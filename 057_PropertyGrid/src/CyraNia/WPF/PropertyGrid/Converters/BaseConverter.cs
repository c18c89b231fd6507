using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    /// <summary>
    /// Base of the editor converters (written from the converters here): usable from XAML as a
    /// markup extension; each converter names the value types it shows in GetSupportTypes.
    /// A converter that overrides only one direction passes values the other way unchanged.
    /// </summary>
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public abstract class BaseConverter : MarkupExtension, IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        protected virtual IList<Type> GetSupportTypes()
        {
            return new List<Type>();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    /// <summary>
    /// Base of the number converters: a value of the target type is shown through FormatValue, and
    /// text is parsed back to it, "0x…" as hexadecimal, otherwise with the NumberFormatInfo given
    /// as parameter or the binding's culture. The converter methods are implemented explicitly,
    /// so that the number converters' own calls of Convert.ToXxx reach System.Convert.
    /// </summary>
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public abstract class BaseNumberConverter : MarkupExtension, IValueConverter
    {
        internal abstract Type GetTargetType();
        internal abstract object Parse(string s, CultureInfo culture);
        internal abstract object ParseWithFormat(string s, NumberFormatInfo format);
        internal abstract object ParseWithBase(string s, int radix);
        internal abstract string FormatValue(object s, NumberFormatInfo format);

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value.GetType() == GetTargetType())
                return FormatValue(value, parameter as NumberFormatInfo ?? NumberFormatInfo.GetInstance(culture));
            return value;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string s = value as string;
            if (s == null)
                return value;
            s = s.Trim();
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return ParseWithBase(s.Substring(2), 16);
            NumberFormatInfo format = parameter as NumberFormatInfo;
            if (format != null)
                return ParseWithFormat(s, format);
            return Parse(s, culture);
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
