/*
 * Turns a Color coming back from the binding target into a new SolidColorBrush when the source
 * property type is Brush, and returns null in every other case. Only ConvertBack is overridden
 * here.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public class BrushColorConverter : BaseConverter
    {
        public override object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(Brush))
            {
                // A null value, a non-Color value, or any target type other than exactly Brush
                // (SolidColorBrush included) gives null.
                if (!Equals(null, value))
                {
                    if (value is Color)
                    {
                        SolidColorBrush result = new SolidColorBrush();
                        result.Color = (Color)value;
                        return result;
                    }
                }
            }
            return null;
        }
    }
}
