/*
 * Collects a source and a target page number. The designer's property setters attach OnlyNumbers
 * to both text boxes and the click handlers to the buttons. OK runs CheckValues, parses both
 * fields, stores the numbers in PageFrom and PageTo, and sets DialogResult to OK, which closes a
 * modally shown form so the caller can read them. Cancel only sets DialogResult.
 */
namespace CyraNia.Win32.ImageEditor
{
    using System;
    using System.Windows.Forms;
    using Microsoft.VisualBasic.CompilerServices;

    public partial class DlgMovePage : Form
    {
        private int m_PageFrom;
        private int m_PageTo;

        // Methods
        private bool CheckValues()
        {
            // Fails if either box is empty. Each empty box gets an error icon and a filled one has
            // its icon cleared, so both boxes are marked in one pass.
            if (!(Operators.CompareString(this.txtFrom.Text, "", false) != 0) || !(Operators.CompareString(this.txtTo.Text, "", false) != 0))
            {
                if (Operators.CompareString(this.txtFrom.Text, "", false) == 0)
                {
                    this.epPageValues.SetError(this.txtFrom, "Please insert the 'from' value.");
                }
                else
                {
                    this.epPageValues.SetError(this.txtFrom, "");
                }
                if (Operators.CompareString(this.txtTo.Text, "", false) == 0)
                {
                    this.epPageValues.SetError(this.txtTo, "Please insert the 'to' value.");
                }
                else
                {
                    this.epPageValues.SetError(this.txtTo, "");
                }
                return false;
            }
            return true;
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void OK_Button_Click(object sender, EventArgs e)
        {
            if (this.CheckValues())
            {
                int from, to;
                // If either text is not a valid int, the dialog stays open with no error shown and
                // both properties unchanged.
                if (!int.TryParse(this.txtFrom.Text, out from) || !int.TryParse(this.txtTo.Text, out to))
                {
                    return;
                }
                this.PageFrom = from;
                this.PageTo = to;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void OnlyNumbers(object sender, KeyPressEventArgs e)
        {
            int num = 0;
            int num2 = (int)e.KeyChar;
            // Lets through digits 0-9 (0x30-0x39), Enter (13) and Backspace (8); any other key is
            // marked handled, so the box drops it. With MaxLength 3, typed values range from 0 to
            // 999.
            if (((num2 >= 0x30) && (num2 <= 0x39)) || ((num2 == 13) || (num2 == 8)))
            {
                num = num2;
            }
            if (num == 0)
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }

        // Properties
        public int PageFrom
        {
            get
            {
                return this.m_PageFrom;
            }
            set
            {
                this.m_PageFrom = value;
            }
        }

        public int PageTo
        {
            get
            {
                return this.m_PageTo;
            }
            set
            {
                this.m_PageTo = value;
            }
        }
    }
}
