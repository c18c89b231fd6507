namespace CyraNia.Win32.ImageEditor
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class DlgScannerSettings : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerNonUserCode()]
        public DlgScannerSettings() : base()
        {
            Load += Window_Loaded;

            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgScannerSettings));
            this.gpMainPanel = new Controls.GradientPanel();
            this.gpGridPanel = new Controls.GradientPanel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.txtOutputDirectory = new System.Windows.Forms.TextBox();
            this.txtFilenamePrefix = new System.Windows.Forms.TextBox();
            this.lblOutputDirectory = new System.Windows.Forms.Label();
            this.cmbImageTransferMode = new System.Windows.Forms.ComboBox();
            this.lblImageTransferMode = new System.Windows.Forms.Label();
            this.cmbPritaRiaression = new System.Windows.Forms.ComboBox();
            this.lblPritaRiaression = new System.Windows.Forms.Label();
            this.cmbImageFormat = new System.Windows.Forms.ComboBox();
            this.lblImageFormat = new System.Windows.Forms.Label();
            this.lblFileNamePrefix = new System.Windows.Forms.Label();
            this.cmbImageAcquireMode = new System.Windows.Forms.ComboBox();
            this.lblImageAcquireMode = new System.Windows.Forms.Label();
            this.cmbScannerSource = new System.Windows.Forms.ComboBox();
            this.lblScannerSource = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.epError = new System.Windows.Forms.ErrorProvider(this.components);
            this.gpMainPanel.SuspendLayout();
            this.gpGridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.epError).BeginInit();
            this.SuspendLayout();
            // 
            // gpMainPanel
            // 
            this.gpMainPanel.BorderColor = global::System.Drawing.Color.Transparent;
            this.gpMainPanel.Controls.Add(this.gpGridPanel);
            this.gpMainPanel.Controls.Add(this.btnCancel);
            this.gpMainPanel.Controls.Add(this.btnOK);
            this.gpMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpMainPanel.GradientEndColor = global::System.Drawing.Color.FromArgb(255, 189, 105);
            this.gpMainPanel.GradientStartColor = global::System.Drawing.Color.FromArgb(255, 189, 105);
            this.gpMainPanel.Image = null;
            this.gpMainPanel.ImageLocation = new global::System.Drawing.Point(4, 4);
            this.gpMainPanel.Location = new global::System.Drawing.Point(0, 0);
            this.gpMainPanel.Name = "gpMainPanel";
            this.gpMainPanel.RoundCornerRadius = 1;
            this.gpMainPanel.ShadowOffSet = 0;
            this.gpMainPanel.Size = new global::System.Drawing.Size(284, 251);
            this.gpMainPanel.TabIndex = 11;
            // 
            // gpGridPanel
            // 
            this.gpGridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gpGridPanel.BorderColor = global::System.Drawing.Color.FromArgb(105, 144, 255);
            this.gpGridPanel.Controls.Add(this.btnOpen);
            this.gpGridPanel.Controls.Add(this.txtOutputDirectory);
            this.gpGridPanel.Controls.Add(this.txtFilenamePrefix);
            this.gpGridPanel.Controls.Add(this.lblOutputDirectory);
            this.gpGridPanel.Controls.Add(this.cmbImageTransferMode);
            this.gpGridPanel.Controls.Add(this.lblImageTransferMode);
            this.gpGridPanel.Controls.Add(this.cmbPritaRiaression);
            this.gpGridPanel.Controls.Add(this.lblPritaRiaression);
            this.gpGridPanel.Controls.Add(this.cmbImageFormat);
            this.gpGridPanel.Controls.Add(this.lblImageFormat);
            this.gpGridPanel.Controls.Add(this.lblFileNamePrefix);
            this.gpGridPanel.Controls.Add(this.cmbImageAcquireMode);
            this.gpGridPanel.Controls.Add(this.lblImageAcquireMode);
            this.gpGridPanel.Controls.Add(this.cmbScannerSource);
            this.gpGridPanel.Controls.Add(this.lblScannerSource);
            this.gpGridPanel.GradientEndColor = global::System.Drawing.Color.White;
            this.gpGridPanel.GradientStartColor = global::System.Drawing.Color.White;
            this.gpGridPanel.Image = null;
            this.gpGridPanel.ImageLocation = new global::System.Drawing.Point(4, 4);
            this.gpGridPanel.Location = new global::System.Drawing.Point(4, 3);
            this.gpGridPanel.Name = "gpGridPanel";
            this.gpGridPanel.ShadowOffSet = 0;
            this.gpGridPanel.Size = new global::System.Drawing.Size(276, 213);
            this.gpGridPanel.TabIndex = 11;
            // 
            // btnOpen
            // 
            this.btnOpen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOpen.Location = new global::System.Drawing.Point(242, 180);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new global::System.Drawing.Size(26, 23);
            this.btnOpen.TabIndex = 15;
            this.btnOpen.Text = "...";
            this.btnOpen.UseVisualStyleBackColor = true;
            // 
            // txtOutputDirectory
            // 
            this.txtOutputDirectory.Location = new global::System.Drawing.Point(11, 182);
            this.txtOutputDirectory.Name = "txtOutputDirectory";
            this.txtOutputDirectory.Size = new global::System.Drawing.Size(213, 20);
            this.txtOutputDirectory.TabIndex = 14;
            // 
            // txtFilenamePrefix
            // 
            this.txtFilenamePrefix.Location = new global::System.Drawing.Point(141, 62);
            this.txtFilenamePrefix.Name = "txtFilenamePrefix";
            this.txtFilenamePrefix.Size = new global::System.Drawing.Size(110, 20);
            this.txtFilenamePrefix.TabIndex = 13;
            // 
            // lblOutputDirectory
            // 
            this.lblOutputDirectory.AutoSize = true;
            this.lblOutputDirectory.BackColor = global::System.Drawing.Color.Transparent;
            this.lblOutputDirectory.Location = new global::System.Drawing.Point(8, 166);
            this.lblOutputDirectory.Name = "lblOutputDirectory";
            this.lblOutputDirectory.Size = new global::System.Drawing.Size(87, 13);
            this.lblOutputDirectory.TabIndex = 12;
            this.lblOutputDirectory.Text = "Output Directory:";
            // 
            // cmbImageTransferMode
            // 
            this.cmbImageTransferMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImageTransferMode.FormattingEnabled = true;
            this.cmbImageTransferMode.Location = new global::System.Drawing.Point(9, 142);
            this.cmbImageTransferMode.Name = "cmbImageTransferMode";
            this.cmbImageTransferMode.Size = new global::System.Drawing.Size(125, 21);
            this.cmbImageTransferMode.TabIndex = 11;
            // 
            // lblImageTransferMode
            // 
            this.lblImageTransferMode.AutoSize = true;
            this.lblImageTransferMode.BackColor = global::System.Drawing.Color.Transparent;
            this.lblImageTransferMode.Location = new global::System.Drawing.Point(6, 126);
            this.lblImageTransferMode.Name = "lblImageTransferMode";
            this.lblImageTransferMode.Size = new global::System.Drawing.Size(111, 13);
            this.lblImageTransferMode.TabIndex = 10;
            this.lblImageTransferMode.Text = "Image Transfer Mode:";
            // 
            // cmbPritaRiaression
            // 
            this.cmbPritaRiaression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPritaRiaression.FormattingEnabled = true;
            this.cmbPritaRiaression.Location = new global::System.Drawing.Point(141, 102);
            this.cmbPritaRiaression.Name = "cmbPritaRiaression";
            this.cmbPritaRiaression.Size = new global::System.Drawing.Size(125, 21);
            this.cmbPritaRiaression.TabIndex = 9;
            // 
            // lblPritaRiaression
            // 
            this.lblPritaRiaression.AutoSize = true;
            this.lblPritaRiaression.BackColor = global::System.Drawing.Color.Transparent;
            this.lblPritaRiaression.Location = new global::System.Drawing.Point(138, 86);
            this.lblPritaRiaression.Name = "lblPritaRiaression";
            this.lblPritaRiaression.Size = new global::System.Drawing.Size(102, 13);
            this.lblPritaRiaression.TabIndex = 8;
            this.lblPritaRiaression.Text = "Image Compression:";
            // 
            // cmbImageFormat
            // 
            this.cmbImageFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImageFormat.FormattingEnabled = true;
            this.cmbImageFormat.Location = new global::System.Drawing.Point(9, 102);
            this.cmbImageFormat.Name = "cmbImageFormat";
            this.cmbImageFormat.Size = new global::System.Drawing.Size(125, 21);
            this.cmbImageFormat.TabIndex = 7;
            // 
            // lblImageFormat
            // 
            this.lblImageFormat.AutoSize = true;
            this.lblImageFormat.BackColor = global::System.Drawing.Color.Transparent;
            this.lblImageFormat.Location = new global::System.Drawing.Point(6, 86);
            this.lblImageFormat.Name = "lblImageFormat";
            this.lblImageFormat.Size = new global::System.Drawing.Size(74, 13);
            this.lblImageFormat.TabIndex = 6;
            this.lblImageFormat.Text = "Image Format:";
            // 
            // lblFileNamePrefix
            // 
            this.lblFileNamePrefix.AutoSize = true;
            this.lblFileNamePrefix.BackColor = global::System.Drawing.Color.Transparent;
            this.lblFileNamePrefix.Location = new global::System.Drawing.Point(138, 46);
            this.lblFileNamePrefix.Name = "lblFileNamePrefix";
            this.lblFileNamePrefix.Size = new global::System.Drawing.Size(86, 13);
            this.lblFileNamePrefix.TabIndex = 4;
            this.lblFileNamePrefix.Text = "File Name Prefix:";
            // 
            // cmbImageAcquireMode
            // 
            this.cmbImageAcquireMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImageAcquireMode.FormattingEnabled = true;
            this.cmbImageAcquireMode.Location = new global::System.Drawing.Point(9, 62);
            this.cmbImageAcquireMode.Name = "cmbImageAcquireMode";
            this.cmbImageAcquireMode.Size = new global::System.Drawing.Size(125, 21);
            this.cmbImageAcquireMode.TabIndex = 3;
            // 
            // lblImageAcquireMode
            // 
            this.lblImageAcquireMode.AutoSize = true;
            this.lblImageAcquireMode.BackColor = global::System.Drawing.Color.Transparent;
            this.lblImageAcquireMode.Location = new global::System.Drawing.Point(6, 46);
            this.lblImageAcquireMode.Name = "lblImageAcquireMode";
            this.lblImageAcquireMode.Size = new global::System.Drawing.Size(76, 13);
            this.lblImageAcquireMode.TabIndex = 2;
            this.lblImageAcquireMode.Text = "Acquire Mode:";
            // 
            // cmbScannerSource
            // 
            this.cmbScannerSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScannerSource.FormattingEnabled = true;
            this.cmbScannerSource.Location = new global::System.Drawing.Point(9, 22);
            this.cmbScannerSource.Name = "cmbScannerSource";
            this.cmbScannerSource.Size = new global::System.Drawing.Size(257, 21);
            this.cmbScannerSource.TabIndex = 1;
            // 
            // lblScannerSource
            // 
            this.lblScannerSource.AutoSize = true;
            this.lblScannerSource.BackColor = global::System.Drawing.Color.Transparent;
            this.lblScannerSource.Location = new global::System.Drawing.Point(6, 6);
            this.lblScannerSource.Name = "lblScannerSource";
            this.lblScannerSource.Size = new global::System.Drawing.Size(87, 13);
            this.lblScannerSource.TabIndex = 0;
            this.lblScannerSource.Text = "Scanner Source:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = global::System.Drawing.Color.FromArgb(206, 224, 245);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderColor = global::System.Drawing.Color.FromArgb(105, 144, 255);
            this.btnCancel.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.FromArgb(105, 144, 210);
            this.btnCancel.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.FromArgb(174, 203, 239);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = global::System.Drawing.Color.FromArgb(43, 85, 151);
            this.btnCancel.Location = new global::System.Drawing.Point(213, 222);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new global::System.Drawing.Size(65, 24);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = global::System.Drawing.Color.FromArgb(206, 224, 245);
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.FlatAppearance.BorderColor = global::System.Drawing.Color.FromArgb(105, 144, 255);
            this.btnOK.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.FromArgb(105, 144, 210);
            this.btnOK.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.FromArgb(174, 203, 239);
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = global::System.Drawing.Color.FromArgb(43, 85, 151);
            this.btnOK.Location = new global::System.Drawing.Point(142, 222);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new global::System.Drawing.Size(65, 24);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // epError
            // 
            this.epError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.epError.ContainerControl = this;
            // 
            // DlgScannerSettings
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(284, 251);
            this.Controls.Add(this.gpMainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgScannerSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scanner Settings...";
            this.gpMainPanel.ResumeLayout(false);
            this.gpGridPanel.ResumeLayout(false);
            this.gpGridPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.epError).EndInit();
            this.ResumeLayout(false);
        }

        private Controls.GradientPanel _gpMainPanel;

        private Controls.GradientPanel gpMainPanel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _gpMainPanel; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _gpMainPanel = value; }
        }

        private Controls.GradientPanel _gpGridPanel;

        private Controls.GradientPanel gpGridPanel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _gpGridPanel; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _gpGridPanel = value; }
        }

        private System.Windows.Forms.Button _btnOpen;

        private System.Windows.Forms.Button btnOpen
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _btnOpen; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = btnOpen_Click;
                if (_btnOpen != null)
                {
                    _btnOpen.Click -= handler;
                }

                _btnOpen = value;
                if (_btnOpen != null)
                {
                    _btnOpen.Click += handler;
                }
            }
        }

        private System.Windows.Forms.TextBox _txtOutputDirectory;

        private System.Windows.Forms.TextBox txtOutputDirectory
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _txtOutputDirectory; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _txtOutputDirectory = value; }
        }

        private System.Windows.Forms.TextBox _txtFilenamePrefix;

        private System.Windows.Forms.TextBox txtFilenamePrefix
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _txtFilenamePrefix; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _txtFilenamePrefix = value; }
        }

        private System.Windows.Forms.Label _lblOutputDirectory;

        private System.Windows.Forms.Label lblOutputDirectory
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _lblOutputDirectory; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _lblOutputDirectory = value; }
        }

        private System.Windows.Forms.ComboBox _cmbImageTransferMode;

        private System.Windows.Forms.ComboBox cmbImageTransferMode
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _cmbImageTransferMode; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _cmbImageTransferMode = value; }
        }

        private System.Windows.Forms.Label _lblImageTransferMode;

        private System.Windows.Forms.Label lblImageTransferMode
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _lblImageTransferMode; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _lblImageTransferMode = value; }
        }

        private System.Windows.Forms.ComboBox _cmbPritaRiaression;

        private System.Windows.Forms.ComboBox cmbPritaRiaression
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _cmbPritaRiaression; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _cmbPritaRiaression = value; }
        }

        private System.Windows.Forms.Label _lblPritaRiaression;

        private System.Windows.Forms.Label lblPritaRiaression
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _lblPritaRiaression; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _lblPritaRiaression = value; }
        }

        private System.Windows.Forms.ComboBox _cmbImageFormat;

        private System.Windows.Forms.ComboBox cmbImageFormat
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _cmbImageFormat; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _cmbImageFormat = value; }
        }

        private System.Windows.Forms.Label _lblImageFormat;

        private System.Windows.Forms.Label lblImageFormat
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _lblImageFormat; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _lblImageFormat = value; }
        }

        private System.Windows.Forms.Label _lblFileNamePrefix;

        private System.Windows.Forms.Label lblFileNamePrefix
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _lblFileNamePrefix; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _lblFileNamePrefix = value; }
        }

        private System.Windows.Forms.ComboBox _cmbImageAcquireMode;

        private System.Windows.Forms.ComboBox cmbImageAcquireMode
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _cmbImageAcquireMode; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _cmbImageAcquireMode = value; }
        }

        private System.Windows.Forms.Label _lblImageAcquireMode;

        private System.Windows.Forms.Label lblImageAcquireMode
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _lblImageAcquireMode; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _lblImageAcquireMode = value; }
        }

        private System.Windows.Forms.ComboBox _cmbScannerSource;

        private System.Windows.Forms.ComboBox cmbScannerSource
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _cmbScannerSource; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _cmbScannerSource = value; }
        }

        private System.Windows.Forms.Label _lblScannerSource;

        private System.Windows.Forms.Label lblScannerSource
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _lblScannerSource; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _lblScannerSource = value; }
        }

        private System.Windows.Forms.Button _btnCancel;

        private System.Windows.Forms.Button btnCancel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _btnCancel; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = CancelButton_Click;
                if (_btnCancel != null)
                {
                    _btnCancel.Click -= handler;
                }

                _btnCancel = value;
                if (_btnCancel != null)
                {
                    _btnCancel.Click += handler;
                }
            }
        }

        private System.Windows.Forms.Button _btnOK;

        private System.Windows.Forms.Button btnOK
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _btnOK; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = OKButton_Click;
                if (_btnOK != null)
                {
                    _btnOK.Click -= handler;
                }

                _btnOK = value;
                if (_btnOK != null)
                {
                    _btnOK.Click += handler;
                }
            }
        }

        private System.Windows.Forms.ErrorProvider _epError;

        private System.Windows.Forms.ErrorProvider epError
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _epError; }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { _epError = value; }
        }
    }
}
