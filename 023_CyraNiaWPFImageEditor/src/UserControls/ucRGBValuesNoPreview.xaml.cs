/*
 * Collects red, green and blue values from three sliders, with no preview or rendering. The Set
 * methods only store settings, and UserControl_Loaded copies them into all three sliders, so they
 * take effect only if set before the control loads. Each slider move shows its value in the
 * matching label. Callers read the live values through GetRedValue, GetGreenValue and
 * GetBlueValue, which use the same whole-number or scaled conversion as the label.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImageEditor.UserControls
{
    /// <summary>
    /// Interaction logic for ucRGBValuesNoPreview.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class ucRGBValuesNoPreview : UserControl
    {
        private int m_MinValue = 0;
        private int m_MaxValue;
        private int m_DefaultValue = 0;
        private int m_SmallChangeValue;
        /// <summary>
        /// Divisor for values that are not whole numbers; never zero, since SetValueScale maps 0 to
        /// 1.
        /// </summary>
        private int _ticFrequency = 1;
        private bool m_SmallChange = false;
          
       
        public ucRGBValuesNoPreview()
        {
            InitializeComponent();
            Loaded +=new RoutedEventHandler(UserControl_Loaded);

        }

        /// <summary>
        /// Only removes the Loaded subscription; the disposing flag is not read.
        /// </summary>
        protected   void DetachHandlers(bool disposing)
        {
            Loaded -= new RoutedEventHandler(UserControl_Loaded);
        }
        #region Properties

      
        public int GetSliderMinimum()
        {
            return m_MinValue;
        }

        public void SetSliderMinimum(int value)
        {
            m_MinValue = value;
        }
       
        public int GetSliderMaximum()
        {
            return m_MaxValue;
        }

        public void SetSliderMaximum(int value)
        {
            m_MaxValue = value;
        }

        public int GetSliderValue()
        {
            return m_DefaultValue;
        }

        public void SetSliderValue(int value)
        {
            m_DefaultValue = value;
        }

        public int GetSmallChange()
        {
            return m_SmallChangeValue;
        }

        public void SetSmallChange(int value)
        {
            m_SmallChangeValue = value;
        }
       
        public bool GetWholeNumbers()
        {
            return m_SmallChange;
        }

        public void SetWholeNumbers(bool value)
        {
            m_SmallChange = value;
        }

        public int GetValueScale()
        {
            return _ticFrequency;
        }

        public void SetValueScale(int value)
        {
            // Zero is stored as 1, so the division in the value getters always has a nonzero
            // divisor.
            if (value != 0)
            {
                _ticFrequency = value;
            }
            else
            {
                _ticFrequency = 1;
            }
        }

        /// <summary>
        /// In whole-number mode the slider value is truncated, e.g. 7.9 gives 7; otherwise it is
        /// divided by the scale, e.g. 15 with scale 10 gives 1.5.
        /// </summary>
        public float GetRedValue()
        {
            if (GetWholeNumbers())
            {
                return (int)redSlider.Value;
            }
            return (float)redSlider.Value / GetValueScale();
        }

        /// <summary>
        /// Same conversion as GetRedValue, applied to the green slider.
        /// </summary>
        public float GetGreenValue()
        {
            if (GetWholeNumbers())
            {
                return (int)greenSlider.Value;
            }
            return (float)greenSlider.Value / GetValueScale();
        }

        /// <summary>
        /// Same conversion as GetRedValue, applied to the blue slider.
        /// </summary>
        public float GetBlueValue()
        {
            if (GetWholeNumbers())
            {
                return (int)blueSlider.Value;
            }
            return (float)blueSlider.Value / GetValueScale();
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The scale is not applied here, so range, start value and small change are all in raw
            // slider units.
            redSlider.Minimum = GetSliderMinimum();
            redSlider.Maximum = GetSliderMaximum();
            redSlider.Value = GetSliderValue();
            redSlider.SmallChange = GetSmallChange();
       
            greenSlider.Minimum = GetSliderMinimum();
            greenSlider.Maximum = GetSliderMaximum();
            greenSlider.Value = GetSliderValue();
            greenSlider.SmallChange = GetSmallChange();
         
            blueSlider.Minimum = GetSliderMinimum();
            blueSlider.Maximum = GetSliderMaximum();
            blueSlider.Value = GetSliderValue();
            blueSlider.SmallChange = GetSmallChange();

         
           
        }
        private void sValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as System.Windows.Controls.Slider;
            // The label name is the slider name with "Slider" replaced by "Label" (redSlider, redLabel).
            // Without a matching label nothing is shown, and the computed value is only for
            // display.
            Label label = Helper.FindChildElement<Label>(slidersPanel, slider.Name.Replace("Slider", "Label"));
            float Value = 0;
            if (GetWholeNumbers())
            {

                // The cast truncates, so Convert.ToInt32 below already gets a whole number and the
                // label matches what the getters return.
                Value = (int)slider.Value;

                if (label != null)
                    label.Content = System.Convert.ToInt32(Value).ToString();
            }
            else
            {
                // Divided by the scale as in the getters, e.g. a slider at 25 with scale 10 shows
                // 2.5.
                Value = (float)slider.Value / GetValueScale();
                if (label != null)
                    label.Content = string.Format("{0:}", ((float)Value).ToString());
            }
             
        }

    }
}
