/*
 * A modal dialog for picking red, green and blue values with three track bars that share one
 * range, one start position and one step. The caller sets MinValue, MaxValue, Value, SmallChange,
 * IsIntValue and DoubleScale before showing the form, because the Load handler reads them only
 * once to set up the sliders and the scale labels. After that, each slider's ValueChanged handler,
 * wired through the designer's property setters, writes RedValue, GreenValue or BlueValue and
 * refreshes that slider's value label. The OK and Cancel buttons set DialogResult, and the caller
 * then reads the three channel values.
 */
using System;
using System.Windows.Forms;

namespace CyraNia.Win32.ImageEditor
{
    public partial class DlgRGBValue : Form
    {
        /// <summary>
        /// The bounds and start value are in slider units. Load rounds them to whole numbers. In
        /// non-integer mode, the labels and results divide them by DoubleScale. For example, Min 0,
        /// Max 255 and DoubleScale 10 offer 0.0 to 25.5 in steps of 0.1.
        /// </summary>
        private double m_MinValue;
        private double m_MaxValue;
        private double m_Value;
        private double m_SmallChange;
        private Boolean m_IsIntValue;

        /// <summary>
        /// These hold the channel results. They are written only by the slider handlers, so they
        /// follow the slider as it moves and are not reset when the dialog is cancelled.
        /// </summary>
        private double m_RedValue;
        private double m_GreenValue;
        private double m_BlueValue;

        /// <summary>
        /// This is the divisor used in non-integer mode. Its default of 1 makes each result equal
        /// the raw slider position.
        /// </summary>
        private int m_DoubleScale;

        public DlgRGBValue()
        {
            this.Load += DlgRGBValue_Load;
            this.m_DoubleScale = 1;
            InitializeComponent();
        }

        public double MinValue
        {
            get
            {
                return this.m_MinValue;
            }
            set
            {
                this.m_MinValue = value;
            }
        }

        public double MaxValue
        {
            get
            {
                return this.m_MaxValue;
            }
            set
            {
                this.m_MaxValue = value;
            }
        }

        public double Value
        {
            get
            {
                return this.m_Value;
            }
            set
            {
                this.m_Value = value;
            }
        }
        public double SmallChange
        {
            get
            {
                return this.m_SmallChange;
            }
            set
            {
                this.m_SmallChange = value;
            }
        }
        public Boolean IsIntValue
        {
            get
            {
                return this.m_IsIntValue;
            }
            set
            {
                this.m_IsIntValue = value;
            }
        }
        public double RedValue
        {
            get
            {
                return this.m_RedValue;
            }
            set
            {
                this.m_RedValue = value;
            }
        }
        public double GreenValue
        {
            get
            {
                return this.m_GreenValue;
            }
            set
            {
                this.m_GreenValue = value;
            }
        }
        public double BlueValue
        {
            get
            {
                return this.m_BlueValue;
            }
            set
            {
                this.m_BlueValue = value;
            }
        }
        public int DoubleScale
        {
            get
            {
                return this.m_DoubleScale;
            }
            set
            {
                // A zero is replaced by 1 so that the divisions in Load and in the handlers never
                // divide by zero. Negative values are stored as given.
                if (value != 0)
                {
                    this.m_DoubleScale = value;
                }
                else
                {
                    this.m_DoubleScale = 1;
                }
            }
        }
        private void DlgRGBValue_Load(object sender, EventArgs e)
        {
            // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4
            // before the int cast.
            this.sldRedValue.Minimum = (int)Math.Round(this.MinValue);
            this.sldRedValue.Maximum = (int)Math.Round(this.MaxValue);
            // Minimum and Maximum are set before Value because TrackBar throws
            // ArgumentOutOfRangeException for a Value outside its range. ValueChanged fires only
            // if the position actually changes, so each handler is also called directly to set
            // the result from the start position.
            this.sldRedValue.Value = (int)Math.Round(this.Value);
            // Only SmallChange comes from the caller. LargeChange keeps the designer value of 1.
            this.sldRedValue.SmallChange = (int)Math.Round(this.SmallChange);
            this.sldRedValue_ValueChanged(this.sldRedValue, EventArgs.Empty);

            this.sldGreenValue.Minimum = (int)Math.Round(this.MinValue);
            this.sldGreenValue.Maximum = (int)Math.Round(this.MaxValue);
            this.sldGreenValue.Value = (int)Math.Round(this.Value);
            this.sldGreenValue.SmallChange = (int)Math.Round(this.SmallChange);
            this.sldGreenValue_ValueChanged(this.sldGreenValue, EventArgs.Empty);

            this.sldBlueValue.Minimum = (int)Math.Round(this.MinValue);
            this.sldBlueValue.Maximum = (int)Math.Round(this.MaxValue);
            this.sldBlueValue.Value = (int)Math.Round(this.Value);
            this.sldBlueValue.SmallChange = (int)Math.Round(this.SmallChange);
            this.sldBlueValue_ValueChanged(this.sldBlueValue, EventArgs.Empty);

            // These label assignments run after the handler calls above, so each value label first
            // shows Value as given. It does not show the handler's rounded or one-decimal text
            // until that slider moves. Example: Min 0 and Max 255 give a middle label of 127.5.
            if (this.IsIntValue)
            {
                this.lblRedMinValue.Text = this.MinValue.ToString();
                this.lblRedMidValue.Text = System.Convert.ToString((this.MinValue + this.MaxValue) / 2.0);
                this.lblRedMaxValue.Text = this.MaxValue.ToString();
                this.lblRedValue.Text = this.Value.ToString();

                this.lblGreenMinValue.Text = this.MinValue.ToString();
                this.lblGreenMidValue.Text = System.Convert.ToString((this.MinValue + this.MaxValue) / 2.0);
                this.lblGreenMaxValue.Text = this.MaxValue.ToString();
                this.lblGreenValue.Text = this.Value.ToString();

                this.lblBlueMinValue.Text = this.MinValue.ToString();
                this.lblBlueMidValue.Text = System.Convert.ToString((this.MinValue + this.MaxValue) / 2.0);
                this.lblBlueMaxValue.Text = this.MaxValue.ToString();
                this.lblBlueValue.Text = this.Value.ToString();
            }
            else
            {
                // The bounds and start value are shown divided by DoubleScale with default
                // formatting. Example: Max 255 with scale 10 shows 25.5.
                this.lblRedMinValue.Text = System.Convert.ToString(this.MinValue / this.DoubleScale);
                this.lblRedMidValue.Text = System.Convert.ToString((this.MinValue + this.MaxValue) / 2.0 / this.DoubleScale);
                this.lblRedMaxValue.Text=System.Convert.ToString(this.MaxValue / this.DoubleScale);
                this.lblRedValue.Text = System.Convert.ToString(this.Value / this.DoubleScale);

                this.lblGreenMinValue.Text = System.Convert.ToString(this.MinValue / this.DoubleScale);
                this.lblGreenMidValue.Text = System.Convert.ToString((this.MinValue + this.MaxValue) / 2.0 / this.DoubleScale);
                this.lblGreenMaxValue.Text = System.Convert.ToString(this.MaxValue / this.DoubleScale);
                this.lblGreenValue.Text = System.Convert.ToString(this.Value / this.DoubleScale);

                this.lblBlueMinValue.Text = System.Convert.ToString(this.MinValue / this.DoubleScale);
                this.lblBlueMidValue.Text = System.Convert.ToString((this.MinValue + this.MaxValue) / 2.0 / this.DoubleScale);
                this.lblBlueMaxValue.Text = System.Convert.ToString(this.MaxValue / this.DoubleScale);
                this.lblBlueValue.Text = System.Convert.ToString(this.Value / this.DoubleScale);
            }
        }
        /// <summary>
        /// In integer mode, the slider position is stored as a whole number. Otherwise it is
        /// divided by DoubleScale and shown to one decimal place; position 10 with scale 3 gives
        /// 3.333…, shown as 3.3. IsIntValue and DoubleScale are read on every call, so changing
        /// them while the dialog is open changes the result of the next move.
        /// </summary>
        private void sldRedValue_ValueChanged(object sender, EventArgs e)
        {
            if(this.IsIntValue)
            {
                this.RedValue = Convert.ToInt32(this.sldRedValue.Value);
                // Before writing the text, the handler checks that the label field is set.
                if (this.lblRedValue != null)
                    this.lblRedValue.Text = this.RedValue.ToString();
            }
            else
            {
                this.RedValue = (double)this.sldRedValue.Value / (double)this.DoubleScale;
                if (this.lblRedValue != null)
                    this.lblRedValue.Text = string.Format("{0:0.0}",this.RedValue);
            }
        }
        /// <summary>
        /// This mirrors the red handler for the green slider, writing GreenValue and lblGreenValue.
        /// </summary>
        private void sldGreenValue_ValueChanged(object sender, EventArgs e)
        {
            if(this.IsIntValue)
            {
                this.GreenValue = Convert.ToInt32(this.sldGreenValue.Value);
                if (this.lblGreenValue != null)
                    this.lblGreenValue.Text = this.GreenValue.ToString();
            }
            else
            {
                this.GreenValue = (double)this.sldGreenValue.Value / (double)this.DoubleScale;
                if (this.lblGreenValue != null)
                    this.lblGreenValue.Text = string.Format("{0:0.0}", this.GreenValue);
            }
        }
        /// <summary>
        /// This mirrors the red handler for the blue slider, writing BlueValue and lblBlueValue.
        /// </summary>
        private void sldBlueValue_ValueChanged(object sender, EventArgs e)
        {
            if (this.IsIntValue)
            {
                this.BlueValue = Convert.ToInt32(this.sldBlueValue.Value);
                if (this.lblBlueValue != null)
                    this.lblBlueValue.Text = this.BlueValue.ToString();
            }
            else
            {
                this.BlueValue = (double)this.sldBlueValue.Value / (double)this.DoubleScale;
                if (this.lblBlueValue != null)
                    this.lblBlueValue.Text = string.Format("{0:0.0}", this.BlueValue);
            }
        }

        /// <summary>
        /// Setting DialogResult closes a dialog shown with ShowDialog, which then returns OK. The
        /// channel values already hold the last slider positions.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The dialog closes with Cancel. RedValue, GreenValue and BlueValue keep whatever the
        /// sliders last set, so the caller has to check the result before using them.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
