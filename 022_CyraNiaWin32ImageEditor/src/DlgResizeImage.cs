/*
 * Dialog that collects resize settings: a percentage from the slider or, with Free Resize checked,
 * an explicit width and height. The slider handler turns its position into a scale factor in
 * ResizeValue, and the checkboxes enable the value panel and record IsFreeResize and
 * MaintainRatio. On OK, free resize mode runs CheckValues first and copies the boxes into
 * ResizeWidth and ResizeHeight; setting DialogResult then closes the modal dialog so the caller
 * can read the public properties.
 */
using System;
using System.Windows.Forms;

namespace CyraNia.Win32.ImageEditor
{
    public partial class DlgResizeImage : System.Windows.Forms.Form
    {

        #region Private Attributes.
        /// <summary>
        /// ResizeValue holds a multiplier, not a percentage; ResizeWidth and ResizeHeight are only
        /// written by OK in free resize mode and otherwise keep their defaults of 0.
        /// </summary>
        private bool m_IsFreeResize;
        private bool m_MaintainRatio;
        private float m_ResizeValue;
        private int m_ResizeWidth;
        private int m_ResizeHeight;
        #endregion

        #region Public Properties.

        public bool IsFreeResize
        {
            get
            {
                return m_IsFreeResize;
            }
            set
            {
                m_IsFreeResize = value;
            }
        }

        public bool MaintainRatio
        {
            get
            {
                return m_MaintainRatio;
            }
            set
            {
                m_MaintainRatio = value;
            }
        }

        public float ResizeValue
        {
            get
            {
                return m_ResizeValue;
            }
            set
            {
                m_ResizeValue = value;
            }
        }

        public int ResizeWidth
        {
            get
            {
                return m_ResizeWidth;
            }
            set
            {
                m_ResizeWidth = value;
            }
        }

        public int ResizeHeight
        {
            get
            {
                return m_ResizeHeight;
            }
            set
            {
                m_ResizeHeight = value;
            }
        }
        #endregion

        #region Class Constructor
        public DlgResizeImage() : base()
        {

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Keystrokes in both size boxes pass through OnlyNumbers, but pasted text does not
            // raise KeyPress, so CheckValues still parses the text.
            txtWidth.KeyPress += OnlyNumbers;
            txtHeight.KeyPress += OnlyNumbers;
        }
        #endregion

        #region Private Event Handlers.

        // BUTTONS REGION
        private void sldResizePercentage_ValueChanged(object sender, global::System.EventArgs e)
        {
            // The slider runs from 0 to 20, so the factor goes from 0.0 to 2.0 in steps of 0.1;
            // position 13 gives 1.3.
            ResizeValue = (float)(System.Convert.ToDouble(sldResizePercentage.Value) / 10);
            if ((lblPercentage != null))
            {
                // Shows the change against the original size: a factor of 1.3 gives 30%, position
                // 0 gives -100%.
                lblPercentage.Text = System.Convert.ToString((ResizeValue * 100 - 100)) + "%";
            }
        }

        private void cbFreeResize_CheckedChanged(object sender, global::System.EventArgs e)
        {
            if (cbFreeResize.Checked)
            {
                EnableControls(true);
                IsFreeResize = true;
            }
            else
            {
                // Clearing also unchecks the aspect ratio box, whose handler then sets
                // MaintainRatio back to false.
                EnableControls(false);
                ClearControls();
                IsFreeResize = false;
            }
        }

        private void cbAspectRatio_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cbAspectRatio.Checked)
            {
                MaintainRatio = true;
            }
            else
            {
                MaintainRatio = false;
            }
        }

        private void OKButton_Click(object sender, global::System.EventArgs e)
        {
            // In percentage mode the dialog closes at once; in free mode a failed check leaves it
            // open with the error icons showing.
            if (IsFreeResize)
            {
                // CHECK IF THE VALUES ARE CORRECT
                if (CheckValues())
                {
                    // SET THE NEW RESIZE DIMENSIONS
                    ResizeWidth = System.Convert.ToInt32(txtWidth.Text);
                    // With MaintainRatio on, CheckValues may have written "0" into an empty box,
                    // so one of these values can be 0.
                    ResizeHeight = System.Convert.ToInt32(txtHeight.Text);
                    // CLOSE THE WINDOW OK RESULT
                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // CLOSE THE WINDOW OK RESULT
                DialogResult = DialogResult.OK;
            }
        }

        private void CancelButton_Click(object sender, global::System.EventArgs e)
        {
            // CLOSE THE WINDOW CANCEL RESULT
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region KeyPress event
        // ONLY ALLOW NUMBER TYPES
        private void OnlyNumbers(object sender, KeyPressEventArgs e)
        {
            int TempVal = 0;
            TempVal = System.Convert.ToInt32(e.KeyChar);
            // Codes 48 to 57 are the digits '0' to '9', 13 is Enter and 8 is Backspace; any other
            // key sets TempVal to 0.
            bool TempValue = TempVal >= 48 && TempVal <= 57 || (TempVal == 13 || TempVal == 8);
            if (!TempValue)
                TempVal = 0;
            if (TempVal == 0)
            {
                // Marking the key handled stops the TextBox from inserting the character.
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }
        #endregion

        #region Private Functions.
        // CONTROL ENABLED AND CLEARANCE FUNCTIONS.
        private void EnableControls(bool Value)
        {
            pnlValues.Enabled = Value;
            cbAspectRatio.Enabled = Value;
        }

        private void ClearControls()
        {
            txtWidth.Text = "";
            txtHeight.Text = "";
            cbAspectRatio.Checked = false;
        }
        #endregion

        #region Verification and Valuation Functions.
        // VERIFICATION FUNCTIONS
        private bool CheckValues()
        {
            bool TempValue;
            int TempNumber;
            // Non-empty text that is not a whole number, such as pasted letters, marks both boxes
            // and fails before the emptiness rules run.
            if ((txtWidth.Text != "" && !int.TryParse(txtWidth.Text, out TempNumber)) || (txtHeight.Text != "" && !int.TryParse(txtHeight.Text, out TempNumber)))
            {
                epResizeValues.SetError(txtWidth, "The size values must be whole numbers.");
                epResizeValues.SetError(txtHeight, "The size values must be whole numbers.");
                return false;
            }
            if (MaintainRatio)
            {
                // When the ratio is kept, one size value is enough.
                if (txtWidth.Text == "" && txtHeight.Text == "")
                {
                    epResizeValues.SetError(txtWidth, "Please specify one of the size values.");
                    epResizeValues.SetError(txtHeight, "Please specify one of the size values.");
                    return false;
                }
                else
                {
                    // An empty box is filled with "0" so that Convert.ToInt32 in the OK handler
                    // can parse it.
                    if (txtWidth.Text == "")
                        txtWidth.Text = "0";
                    if (txtHeight.Text == "")
                        txtHeight.Text = "0";
                }
            }
            else
            {
                TempValue = txtWidth.Text == "";
                if (TempValue)
                {
                    epResizeValues.SetError(txtWidth, "Please specify a width value.");
                    return false;
                }
                TempValue = txtHeight.Text == "";
                if (TempValue)
                {
                    epResizeValues.SetError(txtHeight, "Please specify a height value.");
                    return false;
                }
                // Without the ratio both sizes must be at least 1; "0" and "50" fails here.
                TempValue = Convert.ToInt32(txtWidth.Text) < 1 || Convert.ToInt32(txtHeight.Text) < 1;
                if (TempValue)
                {
                    epResizeValues.SetError(txtWidth, "The free resize values must be higher than zero.");
                    epResizeValues.SetError(txtHeight, "The free resize values must be higher than zero.");
                    return false;
                }
            }
            // Clearing both errors on success removes icons left by earlier failed attempts.
            epResizeValues.SetError(txtWidth, "");
            epResizeValues.SetError(txtHeight, "");
            return true;
        }
        #endregion
    }
}
