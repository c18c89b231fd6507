/*
 * Shows a modal dialog where the user picks red, green and blue values with three sliders that
 * share one range. The caller sets MinValue, MaxValue, Value, SmallChange and IsIntValue before
 * the window loads. Window_Loaded copies those settings into each slider and into the min, mid and
 * max labels. Each slider's ValueChanged handler stores its channel value, rounded when IsIntValue
 * is set, and mirrors it in a text box. The caller reads RedValue, GreenValue and BlueValue after
 * OK makes ShowDialog return true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CyraNia.WPF.ImageEditor
{
    public partial class DlgRGBValue : Window
    {
        public DlgRGBValue()
        {
            this.InitializeComponent();
        }

        public double MinValue
        {
            get { return this.m_MinValue; }
            set { this.m_MinValue = value; }
        }
        /// <summary>
        /// All range settings default to zero, so a caller that sets none of them gets sliders
        /// whose range is 0 to 0.
        /// </summary>
        private double m_MinValue = 0;

        public double MaxValue
        {
            get { return this.m_MaxValue; }
            set { this.m_MaxValue = value; }
        }
        private double m_MaxValue = 0;

        public double Value
        {
            get { return this.m_Value; }
            set { this.m_Value = value; }
        }
        private double m_Value = 0;

        public double SmallChange
        {
            get { return this.m_SmallChange; }
            set { this.m_SmallChange = value; }
        }
        private double m_SmallChange = 0;

        public bool IsIntValue
        {
            get { return this.m_IsIntValue; }
            set { this.m_IsIntValue = value; }
        }
        private bool m_IsIntValue = false;

        /// <summary>
        /// Written only by the red slider's ValueChanged handler; if that event never fires, this
        /// keeps its last assigned value.
        /// </summary>
        public double RedValue
        {
            get { return this.m_RedValue; }
            set { this.m_RedValue = value; }
        }
        private double m_RedValue = 0;

        public double GreenValue
        {
            get { return this.m_GreenValue; }
            set { this.m_GreenValue = value; }
        }
        private double m_GreenValue = 0;

        public double BlueValue
        {
            get { return this.m_BlueValue; }
            set { this.m_BlueValue = value; }
        }
        private double m_BlueValue = 0;


        /// <summary>
        /// Minimum and Maximum are set before Value so that the WPF slider coerces the starting
        /// value against the new range, not the old one. Properties changed after this point are
        /// never copied to the sliders.
        /// </summary>
        private void Window_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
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

            // The midpoint label is rounded only in integer mode. For example, 0 and 255 give
            // 127.5, which Convert.ToInt32 rounds half-to-even to 128; otherwise the label shows
            // 127.5.
            if (this.IsIntValue)
            {
                this.tbRedMidValue.Text = Convert.ToString(Convert.ToInt32((this.MinValue + this.MaxValue) / 2));
                this.tbGreenMidValue.Text = Convert.ToString(Convert.ToInt32((this.MinValue + this.MaxValue) / 2));
                this.tbBlueMidValue.Text = Convert.ToString(Convert.ToInt32((this.MinValue + this.MaxValue) / 2));
            }
            else
            {
                this.tbRedMidValue.Text = Convert.ToString((this.MinValue + this.MaxValue) / 2);
                this.tbGreenMidValue.Text = Convert.ToString((this.MinValue + this.MaxValue) / 2);
                this.tbBlueMidValue.Text = Convert.ToString((this.MinValue + this.MaxValue) / 2);
            }
            this.tbRedMaxValue.Text = this.MaxValue.ToString();
            this.tbGreenMaxValue.Text = this.MaxValue.ToString();
            this.tbBlueMaxValue.Text = this.MaxValue.ToString();
        }

        private void sldRedValue_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsIntValue)
            {
                // Convert.ToInt32 rounds half-to-even, so 2.5 becomes 2 and 3.5 becomes 4.
                this.RedValue = Convert.ToInt32(e.NewValue);

                // The handler can run while InitializeComponent is still applying XAML slider
                // values, before the text box field is assigned.
                if (this.tbRedValue != null)
                    this.tbRedValue.Text = this.RedValue.ToString();
            }
            else
            {
                this.RedValue = e.NewValue;

                if (this.tbRedValue != null)
                    this.tbRedValue.Text = string.Format("{0:0.0}", this.RedValue);
            }
        }

        private void sldGreenValue_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsIntValue)
            {
                // Same rounding and null-guarded display as the red handler, applied to the green
                // channel.
                this.GreenValue = Convert.ToInt32(e.NewValue);

                if (this.tbGreenValue != null)
                    this.tbGreenValue.Text = this.GreenValue.ToString();
            }
            else
            {
                this.GreenValue = e.NewValue;

                if (this.tbGreenValue != null)
                    this.tbGreenValue.Text = string.Format("{0:0.0}", this.GreenValue);
            }
        }

        private void sldBlueValue_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsIntValue)
            {
                // Same rounding and null-guarded display as the red handler, applied to the blue
                // channel.
                this.BlueValue = Convert.ToInt32(e.NewValue);

                if (this.tbBlueValue != null)
                    this.tbBlueValue.Text = this.BlueValue.ToString();
            }
            else
            {
                this.BlueValue = e.NewValue;

                if (this.tbBlueValue != null)
                    this.tbBlueValue.Text = string.Format("{0:0.0}", this.BlueValue);
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window, and ShowDialog returns this value to
            // the caller.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // A false result tells the caller to ignore the channel values, which may already have
            // changed while the sliders moved.
            this.DialogResult = false;
        }

    }
}
