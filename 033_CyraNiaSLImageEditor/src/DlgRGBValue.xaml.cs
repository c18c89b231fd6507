/*
 * Shows a dialog window in which the user picks red, green and blue values on three sliders that
 * share one range. The caller sets MinValue, MaxValue, Value, SmallChange and IsIntValue before
 * the window loads. ChildWindow_Loaded then copies those settings to every slider and fills the
 * min, mid and max labels. Each slider's ValueChanged handler stores its position in RedValue,
 * GreenValue or BlueValue and echoes it to a text block, rounding when IsIntValue is set. OK and
 * Cancel close the window by setting DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CyraNia.SL.ImageEditor
{
    public partial class DlgRGBValue : ChildWindow
    {
        /// <summary>
        /// Range, start position and step shared by all three sliders. They are read only in
        /// ChildWindow_Loaded, so changes made after loading never reach the sliders.
        /// </summary>
        private double m_MinValue = 0;
        private double m_MaxValue = 0;
        private double m_Value = 0;
        private double m_SmallChange = 0;
        /// <summary>
        /// When true, slider positions are rounded to whole numbers and every label shows integers;
        /// when false, the live value shows one decimal place.
        /// </summary>
        private bool m_IsIntValue = false;

        public DlgRGBValue()
        {
            InitializeComponent();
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
        /// <summary>
        /// Holds the last red position reported by the slider handler. The sliders never read this
        /// property, so setting it from outside does not move the red slider.
        /// </summary>
        private double m_RedValue = 0;
        public double RedValue
        {
            get
            {
                return m_RedValue;
            }
            set
            {
                m_RedValue = value;
            }
        }
        private double m_GreenValue = 0;
        public double GreenValue
        {
            get
            {
                return m_GreenValue;
            }
            set
            {
                m_GreenValue = value;
            }
        }
        private double m_BlueValue = 0;
        public double BlueValue
        {
            get
            {
                return m_BlueValue;
            }
            set
            {
                m_BlueValue = value;
            }
        }

        /// <summary>
        /// Applies the shared settings to all three sliders and labels. Setting each slider's Value
        /// here can raise its ValueChanged handler, which fills the channel property and its text
        /// block.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.sldRedValue.Minimum = this.MinValue;
            this.sldRedValue.Maximum = this.MaxValue;
            this.sldRedValue.Value = this.Value;
            this.sldRedValue.SmallChange = this.SmallChange;
            this.sldGreenValue.Minimum = this.MinValue;
            this.sldGreenValue.Maximum = this.MaxValue;
            this.sldGreenValue.Value = this.Value;
            this.sldGreenValue.SmallChange = this.SmallChange;
            this.sldBlueValue.Minimum = this.MinValue;
            this.sldBlueValue.Maximum = this.MaxValue;
            this.sldBlueValue.Value = this.Value;
            this.sldBlueValue.SmallChange = this.SmallChange;

            this.tbRedMinValue.Text = this.MinValue.ToString();
            this.tbGreenMinValue.Text = this.MinValue.ToString();
            this.tbBlueMinValue.Text = this.MinValue.ToString();

            // Example of the mid label: Min 0 and Max 255 give 127.5, which Math.Round turns into
            // 128 in integer mode and which is shown as "127.5" otherwise.
            if (this.IsIntValue)
            {
                this.tbRedMidValue.Text = ((int)Math.Round((this.MinValue + this.MaxValue) / 2)).ToString();
                this.tbGreenMidValue.Text = ((int)Math.Round((this.MinValue + this.MaxValue) / 2)).ToString();
                this.tbBlueMidValue.Text = ((int)Math.Round((this.MinValue + this.MaxValue) / 2)).ToString();
            }
            else
            {
                this.tbRedMidValue.Text = ((this.MinValue + this.MaxValue) / 2).ToString();
                this.tbGreenMidValue.Text = ((this.MinValue + this.MaxValue) / 2).ToString();
                this.tbBlueMidValue.Text = ((this.MinValue + this.MaxValue) / 2).ToString();
            }
            this.tbRedMaxValue.Text = this.MaxValue.ToString();
            this.tbGreenMaxValue.Text = this.MaxValue.ToString();
            this.tbBlueMaxValue.Text = this.MaxValue.ToString();
        }

        /// <summary>
        /// Example of integer mode: 12.6 is stored as 13. Math.Round rounds halves to even, so 12.5
        /// becomes 12. Otherwise the full double is kept, and only the label is cut to one decimal,
        /// so 12.64 shows as "12.6". The null check skips the echo when the handler runs before the
        /// text block is assigned, for example while the XAML is still loading.
        /// </summary>
        private void sldRedValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsIntValue)
            {
                this.RedValue = (int)Math.Round(e.NewValue);
                if (this.tbRedValue != null) this.tbRedValue.Text = this.RedValue.ToString();
            }
            else
            {
                this.RedValue = e.NewValue;
                if (this.tbRedValue != null) this.tbRedValue.Text = string.Format("{0:0.0}", this.RedValue);
            }
        }

        /// <summary>
        /// Same rules as the red handler, applied to the green slider and its text block.
        /// </summary>
        private void sldGreenValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsIntValue)
            {
                this.GreenValue = (int)Math.Round(e.NewValue);
                if (this.tbGreenValue != null) this.tbGreenValue.Text = this.GreenValue.ToString();
            }
            else
            {
                this.GreenValue = e.NewValue;
                if (this.tbGreenValue != null) this.tbGreenValue.Text = string.Format("{0:0.0}", this.GreenValue);
            }
        }

        /// <summary>
        /// Same rules as the red handler, applied to the blue slider and its text block.
        /// </summary>
        private void sldBlueValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsIntValue)
            {
                this.BlueValue = (int)Math.Round(e.NewValue);
                if (this.tbBlueValue != null) this.tbBlueValue.Text = this.BlueValue.ToString();
            }
            else
            {
                this.BlueValue = e.NewValue;
                if (this.tbBlueValue != null) this.tbBlueValue.Text = string.Format("{0:0.0}", this.BlueValue);
            }
        }

        /// <summary>
        /// Setting DialogResult closes the ChildWindow, and true marks the choice as accepted.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Closes the window with false. The channel properties are not reset, so they still hold
        /// the last slider positions.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
