/*
 * Two child-window dialogs: one picks a number on a slider between set bounds, with an optional
 * checkbox, and the other takes a web service address. The caller sets the properties before
 * showing a dialog, and the Loaded handler copies them into the controls. The OK handler writes
 * the user's choice back into the properties and sets DialogResult, so the caller reads Value,
 * BooleanValue or WebServiceURL once the window closes.
 */
using System.Windows.Controls;

namespace CyraNia.SL.ImageEditor
{
    // Class
    #region DlgSingleValue
    public partial class DlgSingleValue : ChildWindow
    {
        #region "Constructors/Destructors"
        // Constructor
        public DlgSingleValue()
        {
            // This call is required by the designer.
            InitializeComponent();
        }
        #endregion

        #region "Properties"
        #region "SelectedValueTitle"
        /// <summary>
        /// Heading text shown in tbSelectedValue when the dialog loads.
        /// </summary>
        private string m_SelectedValueTitle;
        public string SelectedValueTitle
        {
            get { return m_SelectedValueTitle; }
            set { m_SelectedValueTitle = value; }
        }
        #endregion
        #region "ValueChar"
        /// <summary>
        /// Suffix appended to every number label, including the live value label.
        /// </summary>
        private string m_ValueChar;
        public string ValueChar
        {
            get { return m_ValueChar; }
            set { m_ValueChar = value; }
        }
        #endregion
        #region "MinValue"
        /// <summary>
        /// MinValue and MaxValue are read only in the Loaded handler, so they must be set before
        /// the dialog is shown.
        /// </summary>
        private double m_MinValue;
        public double MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; }
        }
        #endregion
        #region "MaxValue"
        private double m_MaxValue;
        public double MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }
        #endregion
        #region "Value"
        /// <summary>
        /// Serves as both input and output: the starting slider position, then rewritten on every
        /// slider change, so it also holds the last position after Cancel.
        /// </summary>
        private double m_Value;
        public double Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        #endregion
        #region "SmallChange"
        private double m_SmallChange;
        public double SmallChange
        {
            get { return m_SmallChange; }
            set { m_SmallChange = value; }
        }
        #endregion
        #region "IsIntValue"
        /// <summary>
        /// When true, slider values and the middle label are rounded to whole numbers.
        /// </summary>
        private bool m_IsIntValue;
        public bool IsIntValue
        {
            get { return m_IsIntValue; }
            set { m_IsIntValue = value; }
        }
        #endregion
        #region "BooleanValueTitle"
        /// <summary>
        /// When null, the checkbox keeps the visibility it has in the layout.
        /// </summary>
        private string m_BooleanValueTitle;
        public string BooleanValueTitle
        {
            get { return m_BooleanValueTitle; }
            set { m_BooleanValueTitle = value; }
        }
        #endregion
        #region "BooleanValue"
        /// <summary>
        /// Written only when OK is clicked.
        /// </summary>
        private bool m_BooleanValue;
        public bool BooleanValue
        {
            get { return m_BooleanValue; }
            set { m_BooleanValue = value; }
        }
        #endregion

        #endregion

        #region "Event handlers"
        #region "ChildWindow_Loaded"
        private void ChildWindow_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Value is captured first because changing the slider's bounds can move the slider,
            // and ValueChanged would then overwrite this.Value.
            double dValue = this.Value;
            sldSelectedValue.Minimum = this.MinValue;
            sldSelectedValue.Maximum = this.MaxValue;
            sldSelectedValue.Value = dValue;
            sldSelectedValue.SmallChange = this.SmallChange;
            tbMinValue.Text = this.MinValue.ToString() + this.ValueChar;
            // With bounds 0 and 255 the midpoint is 127.5, which Math.Round takes to the even
            // neighbour 128 in integer mode; otherwise the label shows 127.5.
            if (this.IsIntValue)
                tbMidValue.Text = checked((int)System.Math.Round((this.MinValue + this.MaxValue) / 2.0d)).ToString() + this.ValueChar;
            else
                tbMidValue.Text = ((this.MinValue + this.MaxValue) / 2.0d).ToString() + this.ValueChar;
            tbMaxValue.Text = this.MaxValue.ToString() + this.ValueChar;
            tbSelectedValue.Text = this.SelectedValueTitle;
            tbValue.Text = this.Value.ToString() + this.ValueChar;
            if (this.BooleanValueTitle != null)
            {
                cbBoolValue.Visibility = System.Windows.Visibility.Visible;
                cbBoolValue.Content = this.BooleanValueTitle;
            }
        }
        #endregion
        #region "sldSelectedValue_ValueChanged"
        /// <summary>
        /// Can also fire while the window is still being built, before tbValue exists, which is why
        /// tbValue is checked for null.
        /// </summary>
        private void sldSelectedValue_ValueChanged(System.Object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsIntValue)
            {
                // Halves round to even, so 2.5 becomes 2; a value outside the int range throws an
                // OverflowException because of the checked cast.
                int iValue = checked((int)System.Math.Round(e.NewValue));
                this.Value = System.Convert.ToDouble(iValue);
                if (tbValue != null)
                    tbValue.Text = iValue.ToString() + this.ValueChar;
            }
            else
            {
                this.Value = e.NewValue;
                if (tbValue != null)
                    tbValue.Text = string.Format("{0:0.0}", this.Value) + this.ValueChar;
            }
        }
        #endregion
        #region "OKButton_Click"
        private void OKButton_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; a null state converts to false.
            this.BooleanValue = System.Convert.ToBoolean(cbBoolValue.IsChecked);
            // Setting DialogResult closes the child window.
            this.DialogResult = true;
        }
        #endregion
        #region "CancelButton_Click"
        private void CancelButton_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Leaves BooleanValue as it was; Value may already reflect slider movement.
            this.DialogResult = false;
        }
        #endregion
        #endregion
    }
    #endregion
}

namespace CyraNia.SL.ImageEditor
{
    // Class
    #region DlgWebServiceURL
    public partial class DlgWebServiceURL : ChildWindow
    {
        #region "Constructors/Destructors"
        // Constructor
        public DlgWebServiceURL()
        {
            // This call is required by the designer.
            InitializeComponent();
        }
        #endregion

        #region "Properties"
        #region "WebServiceURL"
        /// <summary>
        /// Holds the starting text of the address box and receives the accepted address when OK is
        /// clicked.
        /// </summary>
        private string m_WebServiceURL;
        public string WebServiceURL
        {
            get { return m_WebServiceURL; }
            set { m_WebServiceURL = value; }
        }
        #endregion
        #endregion

        #region "Event handlers"
        #region "ChildWindow_Loaded"
        private void ChildWindow_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // A null address keeps whatever text the box already has.
            if (this.WebServiceURL != null)
                txtWSUrl.Text = this.WebServiceURL;
        }
        #endregion
        #region "OKButton_Click"
        private void OKButton_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Only null or empty text is refused; the window stays open and the alert is shown.
            if (string.IsNullOrEmpty(txtWSUrl.Text))
            {
                InputAlert.ErrorMessage = "Please insert a valid web service address.";
                InputAlert.Show();
            }
            else
            {
                // Hides any alert left over from an earlier empty attempt before closing.
                InputAlert.Close();
                this.WebServiceURL = txtWSUrl.Text;
                this.DialogResult = true;
            }
        }
        #endregion
        #region "CancelButton_Click"
        private void CancelButton_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // WebServiceURL keeps its earlier value.
            this.DialogResult = false;
        }
        #endregion
        #endregion
    }
    #endregion
}
