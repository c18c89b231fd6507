/*
 * Edits a date property through a DatePicker placed in a stack panel, which becomes the editor's
 * content. The constructor keeps the item's starting value and hooks the picker's calendar open,
 * calendar close and lost-focus events. It then focuses the picker and calls OnCalendarOpened
 * directly. The _calendarVisible flag is shared with OnLostFocus, where it blocks base lost-focus
 * handling while set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraNia.WPF.PropertyGrid;

#region DateTime Editor
internal sealed partial class DateValueEditor : ValueEditorBase
{
    /// <summary>
    /// Item value captured once, at construction.
    /// </summary>
    private object _value;
    /// <summary>
    /// While true, OnLostFocus returns before reaching the base handler.
    /// </summary>
    private bool _calendarVisible;

    private StackPanel _panel;
    protected TextBox InputBox;
    protected DatePicker DateSelector;

    public DateValueEditor(PropertyGridLabel e, PropertyItem o)
        : base(e, o)
    {
        _value = o.Value;
        o.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
        o.ValueError += new EventHandler<ExceptionEventArgs>(OnValueError);

        _panel = new StackPanel();
        this.Content = _panel;
        this.GotFocus += new RoutedEventHandler(OnGotFocus);

        DateSelector = new DatePicker();
        DateSelector.Visibility = Visibility.Visible;
        DateSelector.Margin = new Thickness(0d);
        DateSelector.VerticalAlignment = VerticalAlignment.Center;
        DateSelector.HorizontalAlignment = HorizontalAlignment.Stretch;
        DateSelector.CalendarOpened += new RoutedEventHandler(OnCalendarOpened);
        DateSelector.CalendarClosed += new RoutedEventHandler(OnCalendarClosed);
        DateSelector.LostFocus += new RoutedEventHandler(OnPickerLostFocus);
        _panel.Children.Add(DateSelector);

        // Focus is requested and OnCalendarOpened runs right away, without waiting for the picker
        // to raise CalendarOpened.
        DateSelector.Focus();
        OnCalendarOpened();
    }

    /// <summary>
    /// Empty override, so focus reaching the editor runs no base handling.
    /// </summary>
    protected override void OnGotFocus(RoutedEventArgs e)
    {                       
    }

    protected override void OnLostFocus(RoutedEventArgs e)
    {
        // A loss of focus while the calendar is flagged visible is ignored.
        if (_calendarVisible)
            return;

        base.OnLostFocus(e);
    }
}
#endregion
