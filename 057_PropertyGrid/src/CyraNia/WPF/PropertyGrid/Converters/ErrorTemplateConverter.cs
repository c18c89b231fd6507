/*
 * Chooses what a validation error displays. With the parameter "ToolTip", it returns the error
 * value itself as a string; otherwise it loads the "Default_ErrorTemplate" ControlTemplate from
 * the library's Controls.xaml resource dictionary. A null value yields null in both cases, and
 * ConvertBack always returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class ErrorTemplateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (parameter != null)
                {
                    string name = parameter.ToString();
                    if (name == "ToolTip")
                    {
                        // The cast requires the value to be a string; any other type throws
                        // InvalidCastException here.
                        string errString = (string)value;
                        return errString;
                    }
                }

                // A new dictionary is built and loaded from the component resource on every call
                // that reaches this point, so each conversion repeats the XAML load.
                ResourceDictionary rd = new ResourceDictionary();
                rd.Source = new Uri(@"/CyraNia.WPF.PropertyGrid;component/SpecialControls/Controls.xaml",
                    UriKind.RelativeOrAbsolute);

                ControlTemplate tp = (ControlTemplate)rd[@"Default_ErrorTemplate"];
                return tp;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
