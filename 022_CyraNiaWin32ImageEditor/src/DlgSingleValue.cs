/*
 * A modal slider dialog for picking one number, with an optional checkbox. The caller sets the
 * range, start value, step, labels and scale through the properties before showing it. On Load
 * those settings are copied into the TrackBar and the scale labels. Each slider move then writes
 * the chosen number back into Value. OK copies the checkbox state into BooleanValue and closes the
 * dialog with an OK result; Cancel closes it with a Cancel result.
 */
using System;
using System.Windows.Forms;

namespace CyraNia.Win32.ImageEditor
{
    public partial class DlgSingleValue : Form
    {
        // Internal Variables
        private double m_MinValue;
        private double m_MaxValue;
        private double m_Value;
        private double m_SmallChange;
        private bool m_IsIntValue;
        private string m_SelectedValueTitle;
        private string m_ValueChar;
        private string m_BooleanValueTitle;
        private bool m_BooleanValue;
        /// <summary>
        /// Divisor that maps integer slider positions to fractional values when IsIntValue is
        /// false.
        /// </summary>
        private int m_DoubleScale;

        public DlgSingleValue()
        {
            Load += DlgSingleValue_Load;
            // Set before the designer runs so any value conversion uses a divisor of 1 unless the
            // caller changes it.
            m_DoubleScale = 1;
            InitializeComponent();
        }

        #region Properties

        public string SelectedValueTitle
        {
            get
            {
                return m_SelectedValueTitle;
            }

            set
            {
                m_SelectedValueTitle = value;
            }
        }

        public string ValueChar
        {
            get
            {
                return m_ValueChar;
            }

            set
            {
                m_ValueChar = value;
            }
        }

        public double MinValue
        {
            get
            {
                return m_MinValue;
            }

            set
            {
                m_MinValue = value;
            }
        }

        public double MaxValue
        {
            get
            {
                return m_MaxValue;
            }

            set
            {
                m_MaxValue = value;
            }
        }

        public double Value
        {
            get
            {
                return m_Value;
            }

            set
            {
                m_Value = value;
            }
        }

        public double SmallChange
        {
            get
            {
                return m_SmallChange;
            }

            set
            {
                m_SmallChange = value;
            }
        }

        public bool IsIntValue
        {
            get
            {
                return m_IsIntValue;
            }

            set
            {
                m_IsIntValue = value;
            }
        }

        public string BooleanValueTitle
        {
            get
            {
                return m_BooleanValueTitle;
            }

            set
            {
                m_BooleanValueTitle = value;
            }
        }

        public bool BooleanValue
        {
            get
            {
                return m_BooleanValue;
            }

            set
            {
                m_BooleanValue = value;
            }
        }

        /// <summary>
        ///     Scale factor for a Double value.  For example, use
        ///     a DoubleScale of 10 to let the TrackBar go in 10 value
        ///     steps.
        /// </summary>
        public int DoubleScale
        {
            get
            {
                return m_DoubleScale;
            }

            set
            {
                // A zero scale is stored as 1 so the divisions in the Load and ValueChanged
                // handlers never divide by zero.
                if (value != 0)
                {
                    m_DoubleScale = value;
                }
                else
                {
                    m_DoubleScale = 1;
                }
            }
        }
        #endregion

        #region Event Handlers

        private void DlgSingleValue_Load(object sender, EventArgs e)
        {
            // MinValue, MaxValue and SmallChange are already in slider units, so they are not
            // scaled here. The checked casts throw OverflowException if a rounded value is outside
            // the int range.
            sldSelectedValue.Minimum = checked((int)Math.Round(MinValue));
            sldSelectedValue.Maximum = checked((int)Math.Round(MaxValue));
            // The start value is rounded straight into slider units, with ties going to the even
            // number (2.5 becomes 2). The TrackBar throws if this lies outside Minimum to Maximum.
            sldSelectedValue.Value = Convert.ToInt32(Value);
            sldSelectedValue.SmallChange = checked((int)Math.Round(SmallChange));
            // ValueChanged only fires on a real change, so the handler is called directly to sync
            // Value and lblValue with the starting position.
            sldSelectedValue_ValueChanged(sldSelectedValue, EventArgs.Empty);
            lblMinValue.Text = MinValue + ValueChar;
            if (IsIntValue)
            {
                lblMinValue.Text = MinValue + ValueChar;
                // The midpoint is rounded to an int, so a range of 0 to 5 shows a middle label of
                // 2.
                lblMidValue.Text = Convert.ToString(Convert.ToInt32((MinValue + MaxValue) / 2.0)) + ValueChar;
                lblMaxValue.Text = MaxValue + ValueChar;
            }
            else
            {
                // With MinValue 0, MaxValue 50 and DoubleScale 10, the labels read 0, 2.5 and 5.
                lblMinValue.Text = Convert.ToString(MinValue / DoubleScale) + ValueChar;
                lblMidValue.Text = Convert.ToString((MinValue + MaxValue) / 2.0 / DoubleScale) + ValueChar;
                lblMaxValue.Text = Convert.ToString(MaxValue / DoubleScale) + ValueChar;
            }

            lblSelectedValue.Text = SelectedValueTitle;
            // Value here has already been set by the handler call above, so in fractional mode
            // this shows the divided value.
            lblValue.Text = Value + ValueChar;
            // When no title is given the checkbox stays hidden and unchecked, so OK sets
            // BooleanValue to false.
            if (BooleanValueTitle != null)
            {
                cbBoolValue.Visible = true;
                cbBoolValue.Text = BooleanValueTitle;
                cbBoolValue.Checked = BooleanValue;
            }
        }

        private void sldSelectedValue_ValueChanged(object sender, EventArgs e)
        {
            if (IsIntValue)
            {
                int val = Convert.ToInt32(sldSelectedValue.Value);
                Value = val;
                // This guard skips the label update if the handler runs before the label has been
                // created.
                if (lblValue != null)
                {
                    lblValue.Text = val + ValueChar;
                }
            }
            else
            {
                // Slider position 37 with DoubleScale 10 gives a Value of 3.7, shown as "3.7".
                Value = sldSelectedValue.Value / (double)DoubleScale;
                if (lblValue != null)
                {
                    lblValue.Text = $"{Value:0.0}" + ValueChar;
                }
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            BooleanValue = cbBoolValue.Checked;
            // Setting DialogResult on a modal form closes it, and the caller then reads Value and
            // BooleanValue.
            DialogResult = DialogResult.OK;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #endregion
    }
}
