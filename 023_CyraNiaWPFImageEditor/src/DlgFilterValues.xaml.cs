/*
 * Hosts filter-setting controls that callers add at runtime to ContentPanel, then reports OK or
 * Cancel as the dialog result. Controls must be added before the window loads to receive the
 * margin set in OnLoaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// Interaction logic for DlgFilterValues.xaml
    /// </summary>
    public sealed partial class DlgFilterValues : Window
    {
        public DlgFilterValues()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Guards against indexing an empty panel.
            if (this.ContentPanel.Children.Count > 0)
            {
                // Only the last child is styled; a non-UserControl yields null and keeps its
                // margin.
                UserControl uc = this.ContentPanel.Children[this.ContentPanel.Children.Count - 1] as UserControl;
                if (uc != null)
                    uc.Margin = new System.Windows.Thickness(5);
            }
        }

        public void AddFilterControl(Control cFilterUi)
        {
            int ind = this.ContentPanel.Children.Add(cFilterUi);
        }

        private void OnClickOk(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a shown dialog closes it and makes ShowDialog return true.
            DialogResult = true;
        }

        private void OnClickCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
