/*
 * Shows a modal dialog that lets the user pick one number on a slider. The caller sets the label,
 * unit, range, step, integer mode, initial value and optional checkbox text through the setters
 * before showing the dialog. dialog_Loaded copies them into the controls. sldValues_ValueChanged
 * writes each slider move back into the stored value. Apply or Cancel sets DialogResult, after
 * which the caller reads GetValue and GetIsChecked.
 */
namespace CyraNia.WPF.ImageEditor
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using CyraNia.WPF.Utilities;

    [DesignTimeVisible(false)]
    public sealed partial class DlgSingleValue : Window
    {
        public DlgSingleValue()
        {
            InitializeComponent();
        }

        string _Name;
        string _Unit;

        double _MinimumValue;
        double _MaximumValue;
        double _CurrentValue;
        double _SmallCgange;

        bool _isWorkWithInteger;

        /// <summary>
        /// When this stays null, dialog_Loaded leaves the checkbox's visibility and content as the
        /// XAML defines them.
        /// </summary>
        string _CheckBoxText;

        /// <summary>
        /// Holds the checkbox state; btnApply_Click is the only handler here that updates it.
        /// </summary>
        bool _setSaveMode = false;

        public string GetLabel()
        {
            return _Name;
        }

        public void SetLabel(string valueName)
        {
            _Name = valueName;
        }

        public string GetUnit()
        {
            return _Unit;
        }

        public void SetUnit(string unit)
        {
            _Unit = unit;
        }

        public double GetMinimum()
        {
            return _MinimumValue;
        }
        public void SetMinimum(double value)
        {
            _MinimumValue = value;
        }

        public double GetMaximum()
        {
            return _MaximumValue;
        }
        public void SetMaximum(double value)
        {
            _MaximumValue = value;
        }

        public double GetValue()
        {
            return _CurrentValue;
        }
        public void SetValue(double value)
        {
            _CurrentValue = value;
        }

        public double GetSmallChange()
        {
            return _SmallCgange;
        }
        public void SetSmallChange(double value)
        {
            _SmallCgange = value;
        }

        public bool GetIsInteger()
        {
            return _isWorkWithInteger;
        }

        public void SetIsInteger(bool isInteger)
        {
            _isWorkWithInteger = isInteger;
        }

        public string GetCheckBoxContent()
        {
            return _CheckBoxText;
        }

        public void SetCheckBoxContent(string text)
        {
            _CheckBoxText = text;
        }

        public bool GetIsChecked()
        {
            return _setSaveMode;
        }

        public void SetIsChecked(bool set)
        {
            _setSaveMode = set;
        }

        void dialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Minimum and Maximum go first. Otherwise Value would be clamped to the slider's
            // default range. The value is read before them, as raising Minimum moves the slider
            // and sldValues_ValueChanged stores that position.
            double value = GetValue();
            valueSlider.Minimum = GetMinimum();
            valueSlider.Maximum = GetMaximum();
            valueSlider.Value = value;
            valueSlider.SmallChange = GetSmallChange();

            minimumText.Text = GetMinimum().ToString() + GetUnit();

            // Convert.ToInt32 rounds halves to even, so a range of 0 to 5 gives a midpoint of 2.5,
            // which is labelled 2.
            if (GetIsInteger())
                middleText.Text = Convert.ToString(Convert.ToInt32((GetMinimum() + GetMaximum()) / 2d)) + GetUnit();
            else
                middleText.Text = Convert.ToString((GetMinimum() + GetMaximum()) / 2d) + GetUnit();

            maximumText.Text = GetMaximum().ToString() + GetUnit();

            labelText.Text = GetLabel();
            // This first text uses plain ToString, while later slider moves use the integer or
            // one-decimal format from sldValues_ValueChanged.
            valueText.Text = GetValue().ToString() + GetUnit();

            if (GetCheckBoxContent() != null)
            {
                checkBox.Visibility = Visibility.Visible;
                checkBox.Content = GetCheckBoxContent();
            }
        }

        /// <summary>
        /// The stored value follows the slider live, not only on Apply, so GetValue returns the
        /// last slider position even after Cancel.
        /// </summary>
        void sldValues_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if(GetIsInteger())
            {
                // Snaps the fractional slider position to a whole number, for example 3.6 becomes
                // 4, before it is stored and shown.
                int newValue = Convert.ToInt32(e.NewValue);

                SetValue(Convert.ToDouble(newValue));   

                // Guards against the event firing before valueText is connected, for example while
                // the XAML is still initializing.
                if ( valueText != null )
                    valueText.Text = newValue.ToString() + GetUnit();
            }
            else
            {
                SetValue(e.NewValue);
                
                if ( valueText != null )
                    valueText.Text = string.Format("{0:0.0}", GetValue()) + GetUnit() ;
            }
        }

        void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, and Convert.ToBoolean turns a null (indeterminate)
            // state into false.
            SetIsChecked(Convert.ToBoolean(checkBox.IsChecked)); 

            // Setting DialogResult closes a dialog opened with ShowDialog and returns this result
            // to the caller.
            DialogResult = true;
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
