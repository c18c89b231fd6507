/*
 * A child window that collects resize settings, either as a scale factor from a slider or, when
 * free resize is checked, as an explicit width and height. The checkbox handlers keep the
 * IsFreeResize and MaintainRatio flags in step with the UI, and the caller reads ResizeValue,
 * ResizeWidth and ResizeHeight after a true DialogResult. In percentage mode OK closes at once. In
 * free mode OK closes only after CheckValues accepts the text boxes, whose keystrokes OnlyNumbers
 * filters.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.SL.ImageEditor
{
    public partial class DlgResizeImage : ChildWindow
    {
        private bool m_IsFreeResize;
        private bool m_MaintainRatio;
        private float m_ResizeValue;
        private int m_ResizeWidth;
        private int m_ResizeHeight;

        public DlgResizeImage()
        {
            InitializeComponent();
            // Starts with both boxes empty and the aspect-ratio box unchecked.
            ClearControls();
        }

        public bool IsFreeResize
        {
            get { return this.m_IsFreeResize; }
            set { this.m_IsFreeResize = value; }
        }

        public bool MaintainRatio
        {
            get { return this.m_MaintainRatio; }
            set { this.m_MaintainRatio = value; }
        }

        public float ResizeValue
        {
            get { return this.m_ResizeValue; }
            set { this.m_ResizeValue = value; }
        }

        public int ResizeWidth
        {
            get { return this.m_ResizeWidth; }
            set { this.m_ResizeWidth = value; }
        }

        public int ResizeHeight
        {
            get { return this.m_ResizeHeight; }
            set { this.m_ResizeHeight = value; }
        }

        #region Events
        
        private void sldResizePercentage_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value divided by 10 is the scale factor. For example, 15 gives 1.5 and
            // the label shows "50%", while 10 gives 1.0 and "0%". The null check covers the case
            // where the event fires before the label exists.
            this.ResizeValue = (float)(e.NewValue / 10);
            if (this.tbPercentage != null) this.tbPercentage.Text = (((this.ResizeValue * 100F) - 100F).ToString() + "%");
        }

        private void cbFreeResize_Unchecked(object sender, RoutedEventArgs e)
        {
            EnableControls(false);
            // Clearing unchecks cbAspectRatio, which, if it was checked, raises its Unchecked
            // handler and resets MaintainRatio to false.
            ClearControls();
            this.IsFreeResize = false;
        }

        private void cbFreeResize_Checked(object sender, RoutedEventArgs e)
        {
            EnableControls(true);
            this.IsFreeResize = true;
        }

        private void cbAspectRatio_Checked(object sender, RoutedEventArgs e)
        {
            this.MaintainRatio = true;
        }

        private void cbAspectRatio_Unchecked(object sender, RoutedEventArgs e)
        {
            this.MaintainRatio = false;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // In percentage mode the text boxes are never read, and ResizeWidth and ResizeHeight
            // keep whatever values they had before.
            if (this.IsFreeResize)
            {
                if (this.CheckValues())
                {
                    // Both strings already passed IsWholeNumber. With MaintainRatio on, an empty
                    // box was set to "0", so one of these results can be zero.
                    this.ResizeWidth = Conversions.ToInteger(this.txtWidth.Text);
                    this.ResizeHeight = Conversions.ToInteger(this.txtHeight.Text);

                    this.DialogResult = true;
                }
            }
            else
            {
                this.DialogResult = true;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void OnlyNumbers(object sender, KeyEventArgs e)
        {
            int KeyCode = 0;

            KeyCode = (int)e.PlatformKeyCode;

            // 48–57 are the ASCII codes for the digits 0–9, 13 is Enter and 8 is Backspace. Every
            // other key is swallowed, including keypad digits, Delete, Tab and the arrow keys.
            if ((KeyCode < 48 || KeyCode > 57) && KeyCode != 13 && KeyCode != 8)
                KeyCode = 0;
            if (KeyCode == 0)
                e.Handled = true;
            else
            {
                e.Handled = false;
            }
        }
        #endregion

        #region "Local Methods"

        private void EnableControls(bool Value)
        {
            this.txtWidth.IsReadOnly = !Value;
            this.txtHeight.IsReadOnly = !Value;
            this.cbAspectRatio.IsEnabled = Value;
        }

        private void ClearControls()
        {
            this.txtWidth.Text = "";
            this.txtHeight.Text = "";
            this.cbAspectRatio.IsChecked = false;
        }

        /// <summary>
        /// Shows the first failed rule in InputAlert and returns false, which keeps the dialog
        /// open. With MaintainRatio on, at least one box must have text, an empty box becomes "0",
        /// and both values must convert, so zero is accepted in this mode. With it off, both boxes
        /// are required, both must convert and both must be at least 1. Success hides the alert.
        /// </summary>
        private bool CheckValues()
        {
            if (this.MaintainRatio)
            {
                if (Operators.CompareString(this.txtWidth.Text, "", false) == 0 && Operators.CompareString(this.txtHeight.Text, "", false) == 0)
                {
                    this.InputAlert.ErrorMessage = "Please specify one of the size values.";
                    this.InputAlert.Show();
                    return false;
                }
                // For example, width "800" with an empty height becomes 800 and "0", and both then
                // pass the numeric check.
                if (Operators.CompareString(this.txtWidth.Text, "", false) == 0)
                    this.txtWidth.Text = "0";
                if (Operators.CompareString(this.txtHeight.Text, "", false) == 0)
                    this.txtHeight.Text = "0";
                if (!IsWholeNumber(this.txtWidth.Text) || !IsWholeNumber(this.txtHeight.Text))
                {
                    this.InputAlert.ErrorMessage = "Please specify valid numeric size values.";
                    this.InputAlert.Show();
                    return false;
                }
            }
            else
            {
                if (Operators.CompareString(this.txtWidth.Text, "", false) == 0)
                {
                    this.InputAlert.ErrorMessage = "Please specify a width value.";
                    this.InputAlert.Show();
                    return false;
                }
                if (Operators.CompareString(this.txtHeight.Text, "", false) == 0)
                {
                    this.InputAlert.ErrorMessage = "Please specify a height value.";
                    this.InputAlert.Show();
                    return false;
                }
                if (!IsWholeNumber(this.txtWidth.Text) || !IsWholeNumber(this.txtHeight.Text))
                {
                    this.InputAlert.ErrorMessage = "Please specify valid numeric size values.";
                    this.InputAlert.Show();
                    return false;
                }
                // For example, "0" by "600" passes the numeric check but is rejected here.
                if (Conversions.ToInteger(this.txtWidth.Text) < 1 || Conversions.ToInteger(this.txtHeight.Text) < 1)
                {
                    this.InputAlert.ErrorMessage = "The free resize values must be higher than zero.";
                    this.InputAlert.Show();
                    return false;
                }
            }
            this.InputAlert.Close();
            return true;
        }

        /// <summary>
        /// Whether a value counts is decided only by whether Conversions.ToInteger throws one of
        /// the three caught exceptions. Any other exception type is passed on to the caller.
        /// </summary>
        private static bool IsWholeNumber(string Value)
        {
            try
            {
                Conversions.ToInteger(Value);
                return true;
            }
            catch (System.InvalidCastException) { return false; }
            catch (System.FormatException) { return false; }
            catch (System.OverflowException) { return false; }
        }
        #endregion

    }
}
