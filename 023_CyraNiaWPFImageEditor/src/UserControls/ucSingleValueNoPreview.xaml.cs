/*
 * Shows one slider with a unit suffix, minimum and maximum texts and an optional checkbox, and
 * keeps the chosen value readable through GetSliderValue. Values are stored in display units.
 * UserControl_Loaded multiplies them by the scale to get integer slider positions, and each slider
 * move divides back and overwrites the stored value. GetSliderValue therefore returns the start
 * value before any move and the current value after. Settings take effect only if set before the
 * control loads, and ckCheck_Checked records the checkbox state for GetCheckedValue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImageEditor.UserControls
{
    /// <summary>
    /// Interaction logic for ucSingleValueNoPreview.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class ucSingleValueNoPreview : UserControl
    {
        /// <summary>
        /// Multiplier between display units and slider positions; never zero, since SetScale maps 0
        /// to 1.
        /// </summary>
        private double _ticFrequency = 1;
        private string m_valueX;
        private bool _ShowTitle=true;
        private double m_MinValue = 0;
        private double m_MaxValue = 0;
        /// <summary>
        /// Holds the start value until the slider moves, then the latest value in display units.
        /// </summary>
        private double m_DefaultValue = 0;
        private double m_TicFrequency=1;
        private double m_LargeChange=1;
        private string m_ValueSufix;
        private bool m_SmallChange;
        private bool m_IsHighQuality = false;

        public ucSingleValueNoPreview()
        {
            InitializeComponent();
            Loaded +=new RoutedEventHandler(UserControl_Loaded);


        }

        protected  void DetachHandlers(bool disposing)
        {
            Loaded -= new RoutedEventHandler(UserControl_Loaded);
        }
       
        public string GetUnit()
        {
            return m_valueX;
        }

        public void SetUnit(string value)
        {
            m_valueX = value;
        }

        public bool GetPanelVisible()
        {
            return _ShowTitle;
        }

        public void SetPanelVisible(bool value)
        {
            _ShowTitle = value;
        }

        public double GetSliderMinimum()
        {
            return m_MinValue;
        }

        public void SetSliderMinimum(double value)
        {
            m_MinValue = value;
        }

        public double GetSliderMaximum()
        {
            return m_MaxValue;
        }

        public void SetSliderMaximum(double value)
        {
            m_MaxValue = value;
        }

        public double GetSliderValue()
        {
            return m_DefaultValue;
        }

        public void SetSliderValue(double value)
        {
            m_DefaultValue = value;
        }
        
        public double GetSmallChange()
        {
            return m_TicFrequency;
        }

        public void SetSmallChange(double value)
        {
            m_TicFrequency = value;
        }

        public double GetLargeChange()
        {
            return m_LargeChange;
        }

        public void SetLargeChange(double value)
        {
            m_LargeChange = value;
        }

        public bool GetWholeNumbers()
        {
            return m_SmallChange;
        }

        public void SetWholeNumbers(bool value)
        {
            m_SmallChange = value;
        }

        public bool GetCheckedValue()
        {
            return m_IsHighQuality;
        }

        public void SetCheckedValue(bool value)
        {
            m_IsHighQuality = value;
        }

        public string GetCheckBoxContent()
        {
            return m_ValueSufix;
        }

        public void SetCheckBoxContent(string value)
        {
            m_ValueSufix = value;
        }

        public double GetScale()
        {
            return _ticFrequency;
        }

        public void SetScale(double value)
        {
            if (value != 0)
            {
                _ticFrequency = value;
            }
            else
            {
                _ticFrequency = 1;
            }
        }

        private void UserControl_Loaded(object sender, System.EventArgs e)
        {
            // With the panel hidden and no checkbox text the whole panel collapses; with checkbox
            // text the next branch hides only the slider and its texts, so the checkbox stays
            // visible.
            if (!GetPanelVisible() && string.IsNullOrEmpty(GetCheckBoxContent()))
            {
                valuePanel.Visibility = _ShowTitle ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (!_ShowTitle)
            {// if we hide the main title then collapse the slider and its labels as well
                valueSlider.Visibility = Visibility.Collapsed;
                minimumText.Visibility = Visibility.Collapsed;
                maximumText.Visibility = Visibility.Collapsed;
                valueText.Visibility = Visibility.Collapsed;
            }
            if (!string.IsNullOrEmpty(GetCheckBoxContent()))
            {
                optionCheckBox.Visibility = Visibility.Visible;
                optionCheckBox.Content = GetCheckBoxContent();
                 
            }
            // Display values are scaled and truncated to slider positions, e.g. a default of 1.5
            // with scale 10 gives 15, and 0.25 with scale 10 gives 2.
            valueSlider.Value = (int)(m_DefaultValue * _ticFrequency);
            valueSlider.Minimum = (int)(m_MinValue * _ticFrequency);
            valueSlider.Maximum = (int)(m_MaxValue * _ticFrequency);
            // Small change, tick frequency and large change are truncated to int, so a small
            // change of 0.5 becomes 0.
            valueSlider.SmallChange = (int)m_TicFrequency; ;
            valueSlider.TickFrequency = (int)m_TicFrequency;
            valueSlider.LargeChange = (int)m_LargeChange;
            // The element's existing text serves as the format string, with the unscaled minimum
            // plus unit as its argument, e.g. "{0}" with minimum 5 and unit "%" gives "5%".
            minimumText.Text = string.Format(minimumText.Text, ( m_MinValue.ToString()+GetUnit()));
            maximumText.Text = string.Format(maximumText.Text, (m_MaxValue.ToString()+GetUnit()));
            valueText.Text = GetSliderValue().ToString() + GetUnit();
           
        }
        private void sValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region Increments for Tick Frequency
            // With a small change of 2 an even position moves up by one, e.g. 4 becomes 5; the
            // assignment raises this handler again, and the nested call finds an odd value and
            // stores it.
            if (m_TicFrequency == 2 && valueSlider.Value % 2 == 0)
            {
                valueSlider.Value = valueSlider.Value + 1;
            }
            #endregion
            if (GetWholeNumbers())
            {
                // Convert.ToInt32 rounds to nearest with ties to even, and in this mode the scale
                // is not divided out.
                int Val = Convert.ToInt32(valueSlider.Value);
                SetSliderValue(Val);
                
                // Guards against the event firing before valueText is set.
                if (valueText != null)
                {
                    valueText.Text = Val.ToString() + GetUnit();
                }
            }
            else
            {
                // The slider position is divided by the scale, e.g. 15 with scale 10 stores 1.5.
                SetSliderValue(valueSlider.Value / GetScale());
                if (valueText != null)
                {
                    valueText.Text = string.Format("{0:}", (GetSliderValue())) + GetUnit();
                }
            }
        }

        private void ckCheck_Checked(object sender, RoutedEventArgs e)
        {
            // Stores the checkbox state so GetCheckedValue reflects it.
            SetCheckedValue(optionCheckBox.IsChecked.Value);
        }

    }
}
