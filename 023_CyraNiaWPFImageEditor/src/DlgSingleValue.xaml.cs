using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImageEditor
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [System.ComponentModel.DesignTimeVisible(false)]
    [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public partial class DlgSingleValue : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {

        #region Private Variables
        private double m_MinValue;

        private double m_MaxValue;

        private double m_Value;

        private double m_SmallChange;

        private bool m_IsIntValue;

        private string m_SelectedValueTitle;
        private string m_ValueChar;
        private string m_BooleanValueTitle;

        private bool m_BooleanValue;
        #endregion

        #region Properties
        public string SelectedValueTitle
        {
            get { return m_SelectedValueTitle; }
            set { m_SelectedValueTitle = value; }
        }

        public string ValueChar
        {
            get { return m_ValueChar; }
            set { m_ValueChar = value; }
        }

        public double MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; }
        }

        public double MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }

        public double Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public double SmallChange
        {
            get { return m_SmallChange; }
            set { m_SmallChange = value; }
        }

        public bool IsIntValue
        {
            get { return m_IsIntValue; }
            set { m_IsIntValue = value; }
        }

        public string BooleanValueTitle
        {
            get { return m_BooleanValueTitle; }
            set { m_BooleanValueTitle = value; }
        }

        public bool BooleanValue
        {
            get { return m_BooleanValue; }
            set { m_BooleanValue = value; }
        }
        #endregion

        #region Constructor
        public DlgSingleValue()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void Window_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // The value is read before the range, as raising Minimum moves the slider and
            // sldSelectedValue_ValueChanged stores that position.
            double value = this.Value;
            this.sldSelectedValue.Minimum = this.MinValue;
            this.sldSelectedValue.Maximum = this.MaxValue;
            this.sldSelectedValue.Value = value;
            this.sldSelectedValue.SmallChange = this.SmallChange;

            tbMinValue.Text = this.MinValue.ToString() + ValueChar;

            if (this.IsIntValue)
            {
                tbMidValue.Text = Convert.ToString(System.Convert.ToInt32((this.MinValue + this.MaxValue) / 2.0)) + ValueChar;
            }
            else
            {
                tbMidValue.Text = Convert.ToString((this.MinValue + this.MaxValue) / 2.0) + ValueChar;
            }

            tbMaxValue.Text = this.MaxValue.ToString() + ValueChar;

            tbSelectedValue.Text = this.SelectedValueTitle;
            tbValue.Text = this.Value.ToString() + ValueChar;

            if (this.BooleanValueTitle != null)
            {
                cbBoolValue.Visibility = System.Windows.Visibility.Visible;
                cbBoolValue.Content = this.BooleanValueTitle;
            }
        }

        private void sldSelectedValue_ValueChanged(System.Object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsIntValue)
            {
                Int32 NewValue = System.Convert.ToInt32(e.NewValue);
                this.Value = System.Convert.ToDouble(NewValue);
                if (this.tbValue != null)
                {
                    tbValue.Text = Convert.ToString(NewValue) + ValueChar;
                }
            }
            else
            {
                this.Value = e.NewValue;
                if (this.tbValue != null)
                {
                    tbValue.Text = this.Value.ToString("0.0") + ValueChar;
                }
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.BooleanValue = System.Convert.ToBoolean(cbBoolValue.IsChecked);
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        #endregion
    }
}
