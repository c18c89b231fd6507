/*
 * Shows a property's color as the background of a 20-pixel-high grid, which becomes the editor's
 * content. The color comes from passing the value's text form to OnColorValueConvert. The editor
 * listens to the item's change and error events, and clicks are wired only for writable
 * properties.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CyraNia.WPF.PropertyGrid;
using CyraNia.WPF.PropertyGrid.Controls.Specialized;
using System.Windows.Markup;

#region Color Editor
internal sealed partial class ColorValueEditor : ValueEditorBase
{
    /// <summary>
    /// Swatch whose Background shows the current color.
    /// </summary>
    private Grid _panel;
    private ColorPicker _picker;

    public ColorValueEditor(PropertyGridLabel e, PropertyItem o)
        : base(e, o)
    {
        if (o.PropertyType == typeof(char))
        {
            // A char property holding the null character is switched to an empty string before its
            // value is read.
            if ((char)o.Value == '\0')
                o.Value = string.Empty;
        }
        o.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
        o.ValueError += new EventHandler<ExceptionEventArgs>(OnValueError);

        _panel = new Grid();
        _panel.Height = 20d;

        if (o.Value != null)
        {
            // The converter gets ToString text, not the raw object; a null value leaves the swatch
            // without a background.
            _panel.Background = (Brush)OnColorValueConvert(o.Value.ToString());
        }

        _panel.Margin = new Thickness(0d);

        // Only writable properties get the click handler on the swatch.
        if (base.Property.CanWrite)
        {
            _panel.MouseLeftButtonDown += new MouseButtonEventHandler(_panel_MouseDown);
        }

        this.Content = _panel;
        this.GotFocus += new RoutedEventHandler(OnGotFocus);
    }
}
#endregion
