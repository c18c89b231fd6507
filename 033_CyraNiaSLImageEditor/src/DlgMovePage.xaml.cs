/*
 * Modal dialog that collects a source and a destination page number for a page move. The OK
 * handler checks both boxes through CheckValues. It then stores the typed numbers as zero-based
 * values in PageFrom and PageTo and closes with a true DialogResult, so the caller can read both
 * properties afterwards. Cancel closes with false and leaves the properties unchanged.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.SL.ImageEditor
{
    public partial class DlgMovePage : ChildWindow
    {
        public DlgMovePage()
        {
            InitializeComponent();
        }

        private int m_PageFrom;
        public int PageFrom
        {
            get
            {
                return m_PageFrom;
            }
            set
            {
                m_PageFrom = value;
            }
        }

        private int m_PageTo;
        public int PageTo
        {
            get
            {
                return m_PageTo;
            }
            set
            {
                m_PageTo = value;
            }
        }

        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The values are stored and the dialog closes only when both boxes hold text;
            // otherwise the dialog stays open with the alerts shown.
            if (CheckValues())
            {
                // Subtracting one makes the stored value zero-based: typing 3 in the From box
                // gives a PageFrom of 2.
                PageFrom = Conversions.ToInteger(txtFrom.Text) - 1;
                PageTo = Conversions.ToInteger(txtTo.Text) - 1;
                DialogResult = true;
            }
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void OnlyNumbers(object sender, KeyEventArgs e)
        {
            int l_key = 0;

            l_key = e.PlatformKeyCode;

            // Codes outside 48 to 57, apart from 13 and 8, are zeroed and then marked handled, so
            // the text box ignores that key.
            if ((l_key < 48 || l_key > 57) && l_key != 13 && l_key != 8) l_key = 0; //only numbers
            if (l_key == 0) e.Handled = true; else e.Handled = false;
        }

        private bool CheckValues()
        {
            // Both boxes are checked on each attempt. An alert is shown for every empty box and
            // closed for a filled one, and then false is returned.
            if (txtFrom.Text == "" || txtTo.Text == "")
            {
                if (txtFrom.Text == "")
                {
                    caFrom.ErrorMessage = "Please insert the 'from' value.";
                    caFrom.Show();
                }
                else
                {
                    caFrom.Close();
                }

                if (txtTo.Text == "")
                {
                    caTo.ErrorMessage = "Please insert the 'to' value.";
                    caTo.Show();
                }
                else
                {
                    caTo.Close();
                }

                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
