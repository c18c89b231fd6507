using CyraNia.WPF.ImageEditor.Properties;
using System;
using System.Windows;
using System.Windows.Input;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// Interaction logic for DlgMovePage.xaml
    /// </summary>
    public sealed partial class DlgMovePage
    {
        public DlgMovePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zero-based index of the page to move. It is set only when OK passes CheckFields.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _fromIndex;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _toIndex;

        /// <summary>
        /// Gets Current Position
        /// </summary>
        public int GetFromPageIndex()
        {
            return _fromIndex;
        }

        /// <summary>
        /// Sets Current Position
        /// </summary>
        public void SetFromPageIndex(int value)
        {
            _fromIndex = value;
        }

        /// <summary>
        /// Gets Move to position
        /// </summary>
        public int GetToPageIndex()
        {
            return _toIndex;
        }

        /// <summary>
        /// Sets Move to position
        /// </summary>
        public void SetToPageIndex(int value)
        {
            _toIndex = value;
        }

        /// <summary>
        /// Method Invoked when btnOk Click event occurs
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            bool valid = CheckFields();
            if (valid)
            {
                // Converts the 1-based number the user typed into a 0-based index, so "3" becomes
                // 2 and "0" becomes -1. There is no range check here. A number too large for an
                // int is refused with the field's alert.
                int fromPage;
                int toPage;
                if (!int.TryParse(fromPageTextBox.Text, out fromPage))
                {
                    fromPageAlert.ShowControlAlert(ImageEditorResources.Dlg_Enter_Page_Num);
                    fromPageAlert.PlayControlAlertSound();
                    return;
                }

                if (!int.TryParse(toPageTextBox.Text, out toPage))
                {
                    toPageAlert.ShowControlAlert(ImageEditorResources.Dlg_Enter_Move_Page_Num);
                    toPageAlert.PlayControlAlertSound();
                    return;
                }

                SetFromPageIndex(fromPage - 1);
                SetToPageIndex(toPage - 1);
                DialogResult = true;
            }
        }

        /// <summary>
        /// Method Invoked for btnCancel Click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Used to insert only numeric
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e"><see cref="KeyEventArgs"/></param>
        private void TxtBoxPreviousPos_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Only the top-row digit keys and Backspace pass. Numpad digits, Delete, arrow keys
            // and Tab are all suppressed.
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.Back)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Method to CheckFields
        /// </summary>
        private bool CheckFields()
        {
            // Both boxes are checked in one pass, so each empty box gets its own alert. The box
            // that is filled has its alert cleared.
            if (fromPageTextBox.Text == string.Empty || toPageTextBox.Text == string.Empty)
            {
                if (fromPageTextBox.Text == string.Empty)
                {
                    fromPageAlert.ShowControlAlert(ImageEditorResources.Dlg_Enter_Page_Num);
                    fromPageAlert.PlayControlAlertSound();
                }
                else
                {
                    fromPageAlert.ClearControlAlert();
                }

                if (toPageTextBox.Text == string.Empty)
                {
                    toPageAlert.ShowControlAlert(ImageEditorResources.Dlg_Enter_Move_Page_Num);
                    toPageAlert.PlayControlAlertSound();
                }
                else
                {
                    toPageAlert.ClearControlAlert();
                }

                return false;
            }

            // Alerts from an earlier attempt are not cleared on success, because the dialog
            // closes.
            return true;
        }
    }
}
