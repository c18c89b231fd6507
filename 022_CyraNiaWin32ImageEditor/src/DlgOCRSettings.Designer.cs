namespace CyraNia.Win32.ImageEditor
{
    using CyraNia.Win32.Controls;
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class DlgOCRSettings : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public DlgOCRSettings()
        {
            Load += DlgOCRSettings_Load;
            InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if ((disposing && components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgOCRSettings));
            this.gpMainPanel = new GradientPanel();
            this.gpGridPanel = new GradientPanel();
            this.cmbOCRType = new System.Windows.Forms.ComboBox();
            this.lblOCRType = new System.Windows.Forms.Label();
            this.cmbOCRLanguage = new System.Windows.Forms.ComboBox();
            this.lblOCRLanguage = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gpMainPanel.SuspendLayout();
            this.gpGridPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpMainPanel
            // 
            this.gpMainPanel.BorderColor = System.Drawing.Color.Transparent;
            this.gpMainPanel.Controls.Add(this.gpGridPanel);
            this.gpMainPanel.Controls.Add(this.btnCancel);
            this.gpMainPanel.Controls.Add(this.btnOK);
            this.gpMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpMainPanel.GradientEndColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(189)), ((int)(105)));
            this.gpMainPanel.GradientStartColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(189)), ((int)(105)));
            this.gpMainPanel.Image = null;
            this.gpMainPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.gpMainPanel.Location = new System.Drawing.Point(0, 0);
            this.gpMainPanel.Name = "gpMainPanel";
            this.gpMainPanel.RoundCornerRadius = 1;
            this.gpMainPanel.ShadowOffSet = 0;
            this.gpMainPanel.Size = new System.Drawing.Size(239, 139);
            this.gpMainPanel.TabIndex = 12;
            // 
            // gpGridPanel
            // 
            this.gpGridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right))));
            this.gpGridPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(255)));
            this.gpGridPanel.Controls.Add(this.cmbOCRType);
            this.gpGridPanel.Controls.Add(this.lblOCRType);
            this.gpGridPanel.Controls.Add(this.cmbOCRLanguage);
            this.gpGridPanel.Controls.Add(this.lblOCRLanguage);
            this.gpGridPanel.GradientEndColor = System.Drawing.Color.White;
            this.gpGridPanel.GradientStartColor = System.Drawing.Color.White;
            this.gpGridPanel.Image = null;
            this.gpGridPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.gpGridPanel.Location = new System.Drawing.Point(4, 3);
            this.gpGridPanel.Name = "gpGridPanel";
            this.gpGridPanel.ShadowOffSet = 0;
            this.gpGridPanel.Size = new System.Drawing.Size(231, 101);
            this.gpGridPanel.TabIndex = 11;
            // 
            // cmbOCRType
            // 
            this.cmbOCRType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOCRType.FormattingEnabled = true;
            this.cmbOCRType.Location = new System.Drawing.Point(9, 62);
            this.cmbOCRType.Name = "cmbOCRType";
            this.cmbOCRType.Size = new System.Drawing.Size(149, 21);
            this.cmbOCRType.TabIndex = 3;
            // 
            // lblOCRType
            // 
            this.lblOCRType.AutoSize = true;
            this.lblOCRType.BackColor = System.Drawing.Color.Transparent;
            this.lblOCRType.Location = new System.Drawing.Point(6, 46);
            this.lblOCRType.Name = "lblOCRType";
            this.lblOCRType.Size = new System.Drawing.Size(60, 13);
            this.lblOCRType.TabIndex = 2;
            this.lblOCRType.Text = "OCR Type:";
            // 
            // cmbOCRLanguage
            // 
            this.cmbOCRLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbOCRLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOCRLanguage.FormattingEnabled = true;
            this.cmbOCRLanguage.Location = new System.Drawing.Point(9, 22);
            this.cmbOCRLanguage.Name = "cmbOCRLanguage";
            this.cmbOCRLanguage.Size = new System.Drawing.Size(212, 21);
            this.cmbOCRLanguage.TabIndex = 1;
            // 
            // lblOCRLanguage
            // 
            this.lblOCRLanguage.AutoSize = true;
            this.lblOCRLanguage.BackColor = System.Drawing.Color.Transparent;
            this.lblOCRLanguage.Location = new System.Drawing.Point(6, 6);
            this.lblOCRLanguage.Name = "lblOCRLanguage";
            this.lblOCRLanguage.Size = new System.Drawing.Size(84, 13);
            this.lblOCRLanguage.TabIndex = 0;
            this.lblOCRLanguage.Text = "OCR Language:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(206)), ((int)(224)), ((int)(245)));
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(255)));
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(210)));
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(174)), ((int)(203)), ((int)(239)));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(43)), ((int)(85)), ((int)(151)));
            this.btnCancel.Location = new System.Drawing.Point(168, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 24);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(206)), ((int)(224)), ((int)(245)));
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(255)));
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(210)));
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(174)), ((int)(203)), ((int)(239)));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(43)), ((int)(85)), ((int)(151)));
            this.btnOK.Location = new System.Drawing.Point(97, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(65, 24);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // DlgOCRSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(239, 139);
            this.Controls.Add(this.gpMainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgOCRSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OCR Settings...";
            this.gpMainPanel.ResumeLayout(false);
            this.gpGridPanel.ResumeLayout(false);
            this.gpGridPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        private GradientPanel _gpMainPanel;
        private GradientPanel gpMainPanel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _gpMainPanel;
            }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _gpMainPanel = value;
            }
        }
        private GradientPanel _gpGridPanel;
        private GradientPanel gpGridPanel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _gpGridPanel;
            }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _gpGridPanel = value;
            }
        }
        private System.Windows.Forms.ComboBox _cmbOCRType;
        private System.Windows.Forms.ComboBox cmbOCRType
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmbOCRType;
            }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmbOCRType = value;
            }
        }
        private System.Windows.Forms.Label _lblOCRType;
        private System.Windows.Forms.Label lblOCRType
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblOCRType;
            }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblOCRType = value;
            }
        }
        private System.Windows.Forms.ComboBox _cmbOCRLanguage;
        private System.Windows.Forms.ComboBox cmbOCRLanguage
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmbOCRLanguage;
            }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmbOCRLanguage = value;
            }
        }
        private System.Windows.Forms.Label _lblOCRLanguage;
        private System.Windows.Forms.Label lblOCRLanguage
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblOCRLanguage;
            }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblOCRLanguage = value;
            }
        }
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button btnCancel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnCancel;
            }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = new System.EventHandler(CancelButton_Click);
                if (_btnCancel != null)
                {
                    _btnCancel.Click -= handler;
                }
                _btnCancel = value;
                if (_btnCancel != null)
                {
                    _btnCancel.Click += new System.EventHandler(CancelButton_Click);
                }
            }
        }
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button btnOK
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnOK;
            }
            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = new System.EventHandler(OKButton_Click);
                if (_btnOK != null)
                {
                    _btnOK.Click -= handler;
                }
                _btnOK = value;
                if (_btnOK != null)
                {
                    _btnOK.Click += new System.EventHandler(OKButton_Click);
                }
            }
        }
    }
}
