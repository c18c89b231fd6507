using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CyraNia.SL.PropertyGrid.Controls.Specialized
{
    /// <summary>
    /// A list of colour swatches (the named colours); picking one raises SelectedValueChanged with
    /// the Color, whose text is its "#AARRGGBB" value.
    /// </summary>
    public class ColorPicker : ListBox
    {
        public event EventHandler<SelectedValueChangedEventArgs> SelectedValueChanged;

        public ColorPicker()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
            Width = 200;
            foreach (PropertyInfo colorProperty in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Color color = (Color)colorProperty.GetValue(null, null);
                Items.Add(new Rectangle { Width = 16, Height = 16, Fill = new SolidColorBrush(color), Tag = color, ToolTip = colorProperty.Name });
            }
            SelectionChanged += new SelectionChangedEventHandler(ColorPicker_SelectionChanged);
        }

        private void ColorPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Rectangle swatch = SelectedItem as Rectangle;
            if (swatch != null && SelectedValueChanged != null)
                SelectedValueChanged(this, new SelectedValueChangedEventArgs(swatch.Tag));
        }
    }
}
