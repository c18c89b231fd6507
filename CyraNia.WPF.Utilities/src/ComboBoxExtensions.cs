using System;
using System.Windows.Controls;

namespace CyraNia.WPF.Utilities
{
    /// <summary>
    /// Selects a combo box item by the value in its Tag (written from its callers, whose items are
    /// ComboBoxItems tagged with an enum's value).
    /// </summary>
    public static class ComboBoxExtensions
    {
        public static void SelectItemByValue(this ComboBox Combo, object Value)
        {
            foreach (object item in Combo.Items)
            {
                ComboBoxItem cbItem = item as ComboBoxItem;
                if (cbItem != null && cbItem.Tag != null && Convert.ToInt32(cbItem.Tag) == Convert.ToInt32(Value))
                {
                    Combo.SelectedItem = cbItem;
                    return;
                }
            }
        }
    }
}
