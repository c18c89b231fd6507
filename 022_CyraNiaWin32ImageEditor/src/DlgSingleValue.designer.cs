using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CyraNia.Win32.ImageEditor
{
    [DesignerGenerated()]
    public partial class DlgSingleValue : Form
    {
        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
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
        private System.ComponentModel.IContainer components = null;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.gpMainPanel = new global::CyraNia.Win32.Controls.GradientPanel();
            this.gpGridPanel = new global::CyraNia.Win32.Controls.GradientPanel();
            this.lblValue = new System.Windows.Forms.Label();
            this.lblMidValue = new System.Windows.Forms.Label();
            this.lblMinValue = new System.Windows.Forms.Label();
            this.lblMaxValue = new System.Windows.Forms.Label();
            this.lblSelectedValue = new System.Windows.Forms.Label();
            this.sldSelectedValue = new System.Windows.Forms.TrackBar();
            this.cbBoolValue = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gpMainPanel.SuspendLayout();
            this.gpGridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldSelectedValue)).BeginInit();
            this.SuspendLayout();
            // 
            // gpMainPanel
            // 
            this.gpMainPanel.BorderColor = System.Drawing.Color.Transparent;
            this.gpMainPanel.Controls.Add(this.gpGridPanel);
            this.gpMainPanel.Controls.Add(this.cbBoolValue);
            this.gpMainPanel.Controls.Add(this.btnCancel);
            this.gpMainPanel.Controls.Add(this.btnOK);
            this.gpMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpMainPanel.GradientEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(189)))), ((int)(((byte)(105)))));
            this.gpMainPanel.GradientStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(189)))), ((int)(((byte)(105)))));
            this.gpMainPanel.Image = null;
            this.gpMainPanel.ImageLocation = new Point(4, 4);
            this.gpMainPanel.Location = new Point(0, 0);
            this.gpMainPanel.Name = "gpMainPanel";
            this.gpMainPanel.RoundCornerRadius = 1;
            this.gpMainPanel.ShadowOffSet = 0;
            this.gpMainPanel.Size = new Size(286, 114);
            this.gpMainPanel.TabIndex = 12;
            // 
            // gpGridPanel
            // 
            this.gpGridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.gpGridPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.gpGridPanel.Controls.Add(this.lblValue);
            this.gpGridPanel.Controls.Add(this.lblMidValue);
            this.gpGridPanel.Controls.Add(this.lblMinValue);
            this.gpGridPanel.Controls.Add(this.lblMaxValue);
            this.gpGridPanel.Controls.Add(this.lblSelectedValue);
            this.gpGridPanel.Controls.Add(this.sldSelectedValue);
            this.gpGridPanel.GradientEndColor = System.Drawing.Color.White;
            this.gpGridPanel.GradientStartColor = System.Drawing.Color.White;
            this.gpGridPanel.Image = null;
            this.gpGridPanel.ImageLocation = new Point(4, 4);
            this.gpGridPanel.Location = new Point(4, 3);
            this.gpGridPanel.Name = "gpGridPanel";
            this.gpGridPanel.ShadowOffSet = 0;
            this.gpGridPanel.Size = new Size(278, 76);
            this.gpGridPanel.TabIndex = 11;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.BackColor = System.Drawing.Color.Transparent;
            this.lblValue.Location = new Point(62, 8);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new Size(0, 13);
            this.lblValue.TabIndex = 24;
            // 
            // lblMidValue
            // 
            this.lblMidValue.BackColor = System.Drawing.Color.Transparent;
            this.lblMidValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMidValue.Location = new Point(124, 54);
            this.lblMidValue.Name = "lblMidValue";
            this.lblMidValue.Size = new Size(30, 14);
            this.lblMidValue.TabIndex = 23;
            this.lblMidValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblMinValue
            // 
            this.lblMinValue.BackColor = System.Drawing.Color.Transparent;
            this.lblMinValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinValue.Location = new Point(6, 54);
            this.lblMinValue.Name = "lblMinValue";
            this.lblMinValue.Size = new Size(30, 14);
            this.lblMinValue.TabIndex = 22;
            this.lblMinValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblMaxValue
            // 
            this.lblMaxValue.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxValue.Location = new Point(243, 54);
            this.lblMaxValue.Name = "lblMaxValue";
            this.lblMaxValue.Size = new Size(30, 14);
            this.lblMaxValue.TabIndex = 21;
            this.lblMaxValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSelectedValue
            // 
            this.lblSelectedValue.AutoSize = true;
            this.lblSelectedValue.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectedValue.Location = new Point(9, 8);
            this.lblSelectedValue.Name = "lblSelectedValue";
            this.lblSelectedValue.Size = new Size(0, 13);
            this.lblSelectedValue.TabIndex = 19;
            // 
            // sldSelectedValue
            // 
            this.sldSelectedValue.BackColor = System.Drawing.Color.White;
            this.sldSelectedValue.LargeChange = 1;
            this.sldSelectedValue.Location = new Point(9, 21);
            this.sldSelectedValue.Maximum = 20;
            this.sldSelectedValue.Name = "sldSelectedValue";
            this.sldSelectedValue.Size = new Size(263, 45);
            this.sldSelectedValue.TabIndex = 20;
            this.sldSelectedValue.TickFrequency = 20;
            this.sldSelectedValue.TickStyle = System.Windows.Forms.TickStyle.Both;
            // 
            // cbBoolValue
            // 
            this.cbBoolValue.AutoSize = true;
            this.cbBoolValue.BackColor = System.Drawing.Color.Transparent;
            this.cbBoolValue.Location = new Point(12, 88);
            this.cbBoolValue.Name = "cbBoolValue";
            this.cbBoolValue.Size = new Size(15, 14);
            this.cbBoolValue.TabIndex = 7;
            this.cbBoolValue.UseVisualStyleBackColor = false;
            this.cbBoolValue.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(224)))), ((int)(((byte)(245)))));
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(210)))));
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(203)))), ((int)(((byte)(239)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(85)))), ((int)(((byte)(151)))));
            this.btnCancel.Location = new Point(215, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(65, 24);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(224)))), ((int)(((byte)(245)))));
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(210)))));
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(203)))), ((int)(((byte)(239)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(85)))), ((int)(((byte)(151)))));
            this.btnOK.Location = new Point(144, 85);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(65, 24);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // DlgSingleValue
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(286, 114);
            this.Controls.Add(this.gpMainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSingleValue";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Single Value...";
            this.gpMainPanel.ResumeLayout(false);
            this.gpMainPanel.PerformLayout();
            this.gpGridPanel.ResumeLayout(false);
            this.gpGridPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldSelectedValue)).EndInit();
            this.ResumeLayout(false);
        }

        private Controls.GradientPanel _gpMainPanel;

        private Controls.GradientPanel gpMainPanel
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._gpMainPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                this._gpMainPanel = value;
            }
        }

        private Controls.GradientPanel _gpGridPanel;

        private Controls.GradientPanel gpGridPanel
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._gpGridPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                this._gpGridPanel = value;
            }
        }

        private Label _lblValue;

        private Label lblValue
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._lblValue;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                this._lblValue = value;
            }
        }

        private Label _lblMidValue;

        private Label lblMidValue
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._lblMidValue;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                this._lblMidValue = value;
            }
        }

        private Label _lblMinValue;

        private Label lblMinValue
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._lblMinValue;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                this._lblMinValue = value;
            }
        }

        private Label _lblMaxValue;

        private Label lblMaxValue
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._lblMaxValue;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                this._lblMaxValue = value;
            }
        }

        private Label _lblSelectedValue;

        private Label lblSelectedValue
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._lblSelectedValue;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                this._lblSelectedValue = value;
            }
        }

        private TrackBar _sldSelectedValue;

        private TrackBar sldSelectedValue
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._sldSelectedValue;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                EventHandler handler = this.sldSelectedValue_ValueChanged;
                if (this._sldSelectedValue != null)
                {
                    this._sldSelectedValue.ValueChanged -= handler;
                }

                this._sldSelectedValue = value;
                if (this._sldSelectedValue != null)
                {
                    this._sldSelectedValue.ValueChanged += handler;
                }
            }
        }

        private CheckBox _cbBoolValue;

        private CheckBox cbBoolValue
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._cbBoolValue;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                this._cbBoolValue = value;
            }
        }

        private Button _btnCancel;

        private Button btnCancel
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._btnCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                EventHandler handler = this.CancelButton_Click;
                if (this._btnCancel != null)
                {
                    this._btnCancel.Click -= handler;
                }

                this._btnCancel = value;
                if (this._btnCancel != null)
                {
                    this._btnCancel.Click += handler;
                }
            }
        }

        private Button _btnOK;

        private Button btnOK
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._btnOK;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                EventHandler handler = this.OKButton_Click;
                if (this._btnOK != null)
                {
                    this._btnOK.Click -= handler;
                }

                this._btnOK = value;
                if (this._btnOK != null)
                {
                    this._btnOK.Click += handler;
                }
            }
        }
    }
}
