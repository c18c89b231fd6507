using System;

namespace CyraNia.Win32.ImageEditor
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class DlgAbout : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public DlgAbout()
        {
            Load += DlgAbout_Load;

            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        // Form overrides dispose to clean up the component list.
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

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            gpMainPanel = new CyraNia.Win32.Controls.GradientPanel();
            gpGridPanel = new CyraNia.Win32.Controls.GradientPanel();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            lblCopyright = new System.Windows.Forms.Label();
            lblVersion = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            picLogo = new System.Windows.Forms.PictureBox();
            gpMainPanel.SuspendLayout();
            gpGridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picLogo).BeginInit();
            SuspendLayout();
            // 
            // gpMainPanel
            // 
            gpMainPanel.BorderColor = System.Drawing.Color.Transparent;
            gpMainPanel.Controls.Add(gpGridPanel);
            gpMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            gpMainPanel.GradientEndColor = System.Drawing.Color.FromArgb(255, 189, 105);
            gpMainPanel.GradientStartColor = System.Drawing.Color.FromArgb(255, 189, 105);
            gpMainPanel.Image = null;
            gpMainPanel.ImageLocation = new System.Drawing.Point(4, 4);
            gpMainPanel.Location = new System.Drawing.Point(0, 0);
            gpMainPanel.Name = "gpMainPanel";
            gpMainPanel.RoundCornerRadius = 1;
            gpMainPanel.ShadowOffSet = 0;
            gpMainPanel.Size = new System.Drawing.Size(357, 192);
            gpMainPanel.TabIndex = 13;
            // 
            // gpGridPanel
            // 
            gpGridPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gpGridPanel.BorderColor = System.Drawing.Color.FromArgb(105, 144, 255);
            gpGridPanel.Controls.Add(label5);
            gpGridPanel.Controls.Add(label4);
            gpGridPanel.Controls.Add(label3);
            gpGridPanel.Controls.Add(label2);
            gpGridPanel.Controls.Add(label1);
            gpGridPanel.Controls.Add(pictureBox1);
            gpGridPanel.Controls.Add(lblCopyright);
            gpGridPanel.Controls.Add(lblVersion);
            gpGridPanel.Controls.Add(picLogo);
            gpGridPanel.GradientEndColor = System.Drawing.Color.White;
            gpGridPanel.GradientStartColor = System.Drawing.Color.White;
            gpGridPanel.Image = null;
            gpGridPanel.ImageLocation = new System.Drawing.Point(4, 4);
            gpGridPanel.Location = new System.Drawing.Point(8, 8);
            gpGridPanel.Name = "gpGridPanel";
            gpGridPanel.ShadowOffSet = 0;
            gpGridPanel.Size = new System.Drawing.Size(340, 176);
            gpGridPanel.TabIndex = 11;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = System.Drawing.Color.Transparent;
            label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            label5.ForeColor = System.Drawing.Color.FromArgb(43, 85, 151);
            label5.Location = new System.Drawing.Point(124, 132);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(192, 14);
            label5.TabIndex = 21;
            label5.Text = "- ImgThumbnails for Win32 Demo.";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            label4.ForeColor = System.Drawing.Color.FromArgb(43, 85, 151);
            label4.Location = new System.Drawing.Point(124, 117);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(191, 14);
            label4.TabIndex = 20;
            label4.Text = "- ImgBarDecoder for Win32 Demo.";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            label3.ForeColor = System.Drawing.Color.FromArgb(43, 85, 151);
            label3.Location = new System.Drawing.Point(124, 102);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(153, 14);
            label3.TabIndex = 19;
            label3.Text = "- ImgScan for Win32 Demo.";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            label2.ForeColor = System.Drawing.Color.FromArgb(43, 85, 151);
            label2.Location = new System.Drawing.Point(124, 87);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(194, 14);
            label2.TabIndex = 18;
            label2.Text = "- ImgAnnotations for Win32 Demo.";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            label1.ForeColor = System.Drawing.Color.FromArgb(43, 85, 151);
            label1.Location = new System.Drawing.Point(124, 72);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(147, 14);
            label1.TabIndex = 17;
            label1.Text = "- ImgEdit for Win32 Demo.";
            // 
            // lblCopyright
            // 
            lblCopyright.AutoSize = true;
            lblCopyright.BackColor = System.Drawing.Color.Transparent;
            lblCopyright.ForeColor = System.Drawing.Color.FromArgb(167, 205, 240);
            lblCopyright.Location = new System.Drawing.Point(6, 156);
            lblCopyright.Name = "lblCopyright";
            lblCopyright.Size = new System.Drawing.Size(244, 13);
            lblCopyright.TabIndex = 15;
            lblCopyright.Text = "2010-2011 Northwind Labs. All rights reserved.";
            // 
            // lblVersion
            // 
            lblVersion.AutoSize = true;
            lblVersion.BackColor = System.Drawing.Color.Transparent;
            lblVersion.ForeColor = System.Drawing.Color.FromArgb(167, 205, 240);
            lblVersion.Location = new System.Drawing.Point(3, 113);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new System.Drawing.Size(45, 13);
            lblVersion.TabIndex = 14;
            lblVersion.Text = "Version:";
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = System.Drawing.Color.Transparent;
            pictureBox1.Image = My.Resources.Resources.ICText;
            pictureBox1.Location = new System.Drawing.Point(127, 10);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(167, 59);
            pictureBox1.TabIndex = 16;
            pictureBox1.TabStop = false;
            // 
            // picLogo
            // 
            picLogo.BackColor = System.Drawing.Color.Transparent;
            picLogo.Image = My.Resources.Resources.ICLogo;
            picLogo.Location = new System.Drawing.Point(4, 4);
            picLogo.Name = "picLogo";
            picLogo.Size = new System.Drawing.Size(114, 106);
            picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            picLogo.TabIndex = 13;
            picLogo.TabStop = false;
            // 
            // DlgAbout
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(357, 192);
            Controls.Add(gpMainPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgAbout";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "About...";
            gpMainPanel.ResumeLayout(false);
            gpGridPanel.ResumeLayout(false);
            gpGridPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)picLogo).EndInit();
            ResumeLayout(false);
        }

        private CyraNia.Win32.Controls.GradientPanel _gpMainPanel;

        private CyraNia.Win32.Controls.GradientPanel gpMainPanel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _gpMainPanel;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _gpMainPanel = value;
            }
        }
        private CyraNia.Win32.Controls.GradientPanel _gpGridPanel;

        private CyraNia.Win32.Controls.GradientPanel gpGridPanel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _gpGridPanel;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _gpGridPanel = value;
            }
        }
        private System.Windows.Forms.Label _label5;

        private System.Windows.Forms.Label label5
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _label5;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label5 = value;
            }
        }
        private System.Windows.Forms.Label _label4;

        private System.Windows.Forms.Label label4
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _label4;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label4 = value;
            }
        }
        private System.Windows.Forms.Label _label3;

        private System.Windows.Forms.Label label3
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _label3;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label3 = value;
            }
        }
        private System.Windows.Forms.Label _label2;

        private System.Windows.Forms.Label label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _label2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label2 = value;
            }
        }
        private System.Windows.Forms.Label _label1;

        private System.Windows.Forms.Label label1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _label1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _label1 = value;
            }
        }
        private System.Windows.Forms.PictureBox _pictureBox1;

        private System.Windows.Forms.PictureBox pictureBox1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureBox1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pictureBox1 = value;
            }
        }
        private System.Windows.Forms.Label _lblCopyright;

        private System.Windows.Forms.Label lblCopyright
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblCopyright;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblCopyright = value;
            }
        }
        private System.Windows.Forms.Label _lblVersion;

        private System.Windows.Forms.Label lblVersion
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblVersion;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblVersion = value;
            }
        }
        private System.Windows.Forms.PictureBox _picLogo;

        private System.Windows.Forms.PictureBox picLogo
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _picLogo;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _picLogo = value;
            }
        }

        private void DlgAbout_Load(object sender, System.EventArgs e)
        {
            var ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            var sVersion = ver.Major.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                            "." + ver.Minor.ToString(System.Globalization.CultureInfo.InvariantCulture);
            sVersion = sVersion + "." + ver.Build.ToString(System.Globalization.CultureInfo.InvariantCulture);
            sVersion = sVersion + "." + ver.Revision.ToString(System.Globalization.CultureInfo.InvariantCulture);
            lblVersion.Text = "Version: " + sVersion;
        }
    }
}
