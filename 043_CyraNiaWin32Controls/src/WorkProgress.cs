using System.ComponentModel;
using System.Windows.Forms;

namespace CyraNia.Win32.Controls
{
    /// <summary>
    /// Represents a WorkProgress control that displays the value of the work status.
    /// </summary>
    public class WorkProgress : UserControl
    {
        #region Variables

        /// <summary>
        /// Set by SetWorkProgress and cleared only by ClearWorkProgress.
        /// </summary>
        private bool isRunning = false;
        private IContainer components;
        private GradientPanel pBar;
        private ProgressBar workProgress;
        private Label lblDetail;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public WorkProgress()
        {
            //Control initialize
            InitializeComponent();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Set value to WorkProgress control.
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="ShowTotalValue"></param>
        public void SetWorkProgress(int Value, bool ShowTotalValue)
        {
            isRunning = true;
            // The bounds are applied again on every call, so changes to MinValue or MaxValue take
            // effect at the next update.
            workProgress.Minimum = MinValue;//set min
            workProgress.Maximum = MaxValue;//set max

            // A value above MaxValue is ignored and leaves the bar and label as they were, but
            // IsRunning still becomes true. A value below MinValue reaches ProgressBar.Value,
            // which throws ArgumentOutOfRangeException.
            if (Value <= MaxValue)//check value in rang max
            {
                workProgress.Value = Value;
                // With StartDetail "Item ", MiddleDetail " of ", Value 3 and MaxValue 10, the
                // label reads "Item 3 of 10", or "Item 3" without the total.
                lblDetail.Text = StartDetail + Value.ToString();

                if(ShowTotalValue)//is show value of the current and total?
                    lblDetail.Text += MiddleDetail + MaxValue.ToString();
            }
        }

        /// <summary>
        /// Resets the work status.
        /// </summary>
        public void ClearWorkProgress()
        {
            // Setting 0 throws when Minimum is above zero, so MinValue must be at most 0 for this
            // reset.
            workProgress.Value = 0;
            lblDetail.Text = string.Empty;

            isRunning = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pBar = new GradientPanel();
            workProgress = new ProgressBar();
            lblDetail = new Label();
            pBar.SuspendLayout();
            SuspendLayout();
            pBar.BorderColor = System.Drawing.Color.FromArgb(251, 140, 60);
            pBar.Controls.Add(lblDetail);
            pBar.Controls.Add(workProgress);
            pBar.Dock = DockStyle.Fill;
            pBar.GradientEndColor = System.Drawing.Color.FromArgb(255, 214, 148);
            pBar.GradientStartColor = System.Drawing.Color.FromArgb(253, 248, 238);
            pBar.Image = null;
            pBar.ImageLocation = new System.Drawing.Point(4, 4);
            pBar.Location = new System.Drawing.Point(0, 0);
            pBar.Name = "pBar";
            pBar.Size = new System.Drawing.Size(205, 55);
            pBar.TabIndex = 0;
            workProgress.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            workProgress.Location = new System.Drawing.Point(8, 12);
            workProgress.Name = "workProgress";
            workProgress.Size = new System.Drawing.Size(183, 16);
            workProgress.TabIndex = 0;
            lblDetail.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            lblDetail.Location = new System.Drawing.Point(5, 29);
            lblDetail.Name = "lblDetail";
            lblDetail.Size = new System.Drawing.Size(186, 13);
            lblDetail.TabIndex = 1;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(pBar);
            MaximumSize = new System.Drawing.Size(205, 55);
            MinimumSize = new System.Drawing.Size(205, 55);
            Name = "WorkProgress";
            Size = new System.Drawing.Size(205, 55);
            pBar.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the text value of start value label.
        /// </summary>
        public string StartDetail { get; set; }

        /// <summary>
        /// Gets or sets the text value of middle value label.
        /// </summary>
        public string MiddleDetail { get; set; }

        /// <summary>
        /// Gets or sets the minimum value of the work progress.
        /// </summary>
        public int MinValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the work progress.
        /// </summary>
        public int MaxValue { get; set; }

        /// <summary>
        /// Gets a value indicating whether the work is running.
        /// </summary>
        public bool IsRunning
        {
            get { return isRunning; }
        }

        #endregion Properties
    }
}
