/*
 * Shows a job's progress as a bar plus a line of text. Callers set MinValue, MaxValue, StartDetail
 * and MiddleDetail, then call SetWorkProgress for each step, which sets the bar and rebuilds the
 * text. ClearWorkProgress empties both. IsRunning reads true from the first SetWorkProgress until
 * ClearWorkProgress.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.SL.ImageEditor
{
    [System.ComponentModel.DesignTimeVisible(false)]
    [DesignerGenerated()]
    public partial class WorkProgress : UserControl
    {
        private bool m_IsRunning;

        public WorkProgress()
        {
            m_IsRunning = false;
            this.InitializeComponent();
        }
        private string m_StartDetails;
        public string StartDetail
        {
            get { return m_StartDetails; }
            set { m_StartDetails = value; }
        }

        private string m_MiddleDetail;
        public string MiddleDetail
        {
            get { return m_MiddleDetail; }
            set { m_MiddleDetail = value; }
        }

        private int m_MinValue;
        public int MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; }
        }

        private int m_MaxValue;
        public int MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }

        public bool IsRunning
        {
            get { return m_IsRunning; }
        }

        // Public Methods.
        public void SetWorkProgress(int Value, bool ShowTotalValue)
        {
            m_IsRunning = true;
            
            // The bounds are copied to the bar on every call, so changing MinValue or MaxValue
            // between calls takes effect at the next update.
            this.pbWorkingProgress.Minimum = MinValue;
            this.pbWorkingProgress.Maximum = MaxValue;
            this.pbWorkingProgress.Value = Value;
            // With StartDetail "Item " and Value 3 this gives "Item 3". If ShowTotalValue is set,
            // MiddleDetail " of" and MaxValue 10 then make it "Item 3 of 10". Null details add
            // nothing.
            this.tbProgressDetails.Text = StartDetail + Value.ToString();

            if (ShowTotalValue)
                this.tbProgressDetails.Text += MiddleDetail + " " + MaxValue.ToString();
            
        }

        public void ClearWorkProgress()
        {
            // The bar's Minimum and Maximum stay as the last call set them.
            this.pbWorkingProgress.Value = 0;
            this.tbProgressDetails.Text = "";
            m_IsRunning = false;
        }
    }
}
