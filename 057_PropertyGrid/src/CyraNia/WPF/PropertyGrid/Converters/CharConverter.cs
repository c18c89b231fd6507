/*
 * Binds char values in both directions. When the parameter is "AutoStretch", it returns instead
 * the int 100 for a char value and 0 for anything else. Otherwise, Convert passes a char through
 * and maps other values to char.MinValue. ConvertBack accepts only a double from the target and
 * truncates it to a char code; every other input yields char.MinValue.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.Generic;
using System.Windows;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public class CharConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (parameter != null)
            {
                string name = parameter.ToString();
                if (name == "AutoStretch")
                {
                    if (value != null)
                    {
                        Type type = value.GetType();
                        IList<Type> list = GetSupportTypes();
                        foreach (Type sType in list)
                        {
                            // The result is a boxed int, not a double or a char.
                            if (sType == type) return 100;
                        }
                    }
                    return 0;
                }
            }
            if (value != null)
            {
                Type type = value.GetType();
                IList<Type> list = GetSupportTypes();
                foreach (Type sType in list)
                {
                    if (sType == type) return value;
                }
            }
            // A null or non-char value, for example the string "a", gives char.MinValue, which is
            // '\0'.
            return char.MinValue;
        }

        public override object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            object etValue = value ?? char.MinValue;
            Type etType = etValue.GetType();
            // Only a boxed double is handled, so a char or a string passed back is not converted
            // and becomes char.MinValue.
            if (etType == typeof(double))
            {
                double result = (double)etValue;
                // The cast truncates toward zero, so 65.9 gives 'A' (code 65).
                return (char)result;
            }
            return char.MinValue;
        }

        protected override IList<Type> GetSupportTypes()
        {
            IList<Type> list = new List<Type>();
            list.Add(typeof(char));
            return list;
        }
    }
}
