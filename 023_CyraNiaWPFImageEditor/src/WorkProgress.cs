/*
 * Shows work progress by keeping a label prefix, suffix and min/max range in plain fields and
 * pushing them into the ProgressIndicator and StatusText controls on each UpdateProgress call. The
 * setters only store values, so range and labels must be set before the next update to show.
 * UpdateProgress marks the control busy and only Reset clears that flag, which IsBusy reports.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.ComponentModel;


namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// Interaction logic for WorkProgress.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class WorkProgress : UserControl
    {
        #region constructor
        public WorkProgress()
        {
            // InitializeComponent creates ProgressIndicator and StatusText, which UpdateProgress
            // and Reset use, so it must run first.
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Set true by every UpdateProgress call and false only by Reset.
        /// </summary>
        private bool _isWorking = false;

        #region UIElement

        public string GetLabelPrefix()
        {
            return this._ProgressPreString;
        }

        public void SetLabelPrefix(string value)
        {
            this._ProgressPreString = value;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ProgressPreString;


        public string GetLabelSuffix()
        {
            return this._ProgressPostString;
        }

        public void SetLabelSuffix(string value)
        {
            this._ProgressPostString = value;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ProgressPostString;

        public int GetMinimumValue()
        {
            return this._ProgressValueMin;
        }

        public void SetMinimumValue(int value)
        {
            this._ProgressValueMin = value;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ProgressValueMin;

        public int GetMaximumValue()
        {
            return this._ProgressValueMax;
        }

        public void SetMaximumValue(int value)
        {
            this._ProgressValueMax = value;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ProgressValueMax;
        #endregion

        #region methods
        public bool IsBusy()
        {
            return this._isWorking;
        }
        
        public void UpdateProgress(int value, bool isDetailProgress)
        {
            this._isWorking = true;

            // The range is copied on every call; WPF coerces a value outside it to the nearest
            // bound.
            this.ProgressIndicator.Minimum = this.GetMinimumValue();
            this.ProgressIndicator.Maximum = this.GetMaximumValue();
            this.ProgressIndicator.Value = value;
            // Example: prefix "Step " and value 3 give "Step 3"; with detail, suffix " of " and
            // maximum 10 give "Step 3 of 10".
            this.StatusText.Text = this.GetLabelPrefix() + value.ToString();
            if (isDetailProgress == true)
            {
                this.StatusText.Text += this.GetLabelSuffix() + this.GetMaximumValue();
            }
        }

        public void Reset()
        {
            // Minimum and Maximum stay as they were; a value of 0 is coerced up if the minimum is
            // above zero.
            this.ProgressIndicator.Value = 0;
            this.StatusText.Text = string.Empty ;

            this._isWorking = false;
        }

        #endregion

    }
}
