/*
 * Shows an image property stored as a byte array. A 20x20 Image on the left and a "..." button on
 * the right share one 20-high grid, whose click goes to _button_Click. The raw bytes are kept in
 * the Image's Tag, and they are turned into an ImageSource by OnImageValueConvert only when the
 * array is non-empty. The editor also listens to the item's change and error events.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using CyraNia.WPF.PropertyGrid;

#region Image Editor
internal sealed partial class ImageValueEditor : ValueEditorBase
{
    private Grid _panel;
    private Button _button;
    /// <summary>
    /// Displays the value; its Tag holds the raw byte array.
    /// </summary>
    private Image _image;

    public ImageValueEditor(PropertyGridLabel e, PropertyItem o)
        : base(e, o)
    {
        if (o.PropertyType == typeof(char))
        {
            // A char property holding the null character is switched to an empty string.
            if ((char)o.Value == '\0')
                o.Value = string.Empty;
        }
        o.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
        o.ValueError += new EventHandler<ExceptionEventArgs>(OnValueError);

        _panel = new Grid();
        
        _image = new Image();
        _image.Width = 20d;
        _image.Height = 20d;
        _image.HorizontalAlignment = HorizontalAlignment.Left;
        // Fills the 20x20 box while keeping the aspect ratio, cropping whatever overflows.
        _image.Stretch = Stretch.UniformToFill;
        
        _button = new Button();
        _button.Click += new RoutedEventHandler(_button_Click);
        _button.Height = 20d;
        _button.Width = 20d;
        // The grid defines no columns, so left and right alignment place the image and button at
        // opposite ends of one cell.
        _button.HorizontalAlignment = HorizontalAlignment.Right;
        _button.Content = "...";

        _panel.Height = 20d;
        _panel.Children.Add(_image);
        _panel.Children.Add(_button);

        if (o.Value != null)
        {
            // A non-null value must be a byte[], or this cast throws.
            var imgData = (byte[])o.Value;
            _image.Tag = imgData;
            // An empty array is still kept in Tag but leaves Source unset, so nothing is drawn.
            if (imgData.Length > 0)
                _image.Source = (ImageSource)OnImageValueConvert(imgData);
        }

        _panel.Margin = new Thickness(0d);

        this.Content = _panel;
        this.GotFocus += new RoutedEventHandler(OnGotFocus);
    }
}
#endregion
