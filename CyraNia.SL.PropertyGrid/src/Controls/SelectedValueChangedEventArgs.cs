using System;

namespace CyraNia.SL.PropertyGrid.Controls
{
    /// <summary>
    /// The value a property grid editor has just taken.
    /// </summary>
    public class SelectedValueChangedEventArgs : EventArgs
    {
        public SelectedValueChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
