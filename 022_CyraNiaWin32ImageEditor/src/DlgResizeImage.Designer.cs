using System;
using System.Windows.Forms;

namespace CyraNia.Win32.ImageEditor
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class DlgResizeImage : global::System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.gpMainPanel = new global::CyraNia.Win32.Controls.GradientPanel();
            this.gpGridPanel = new global::CyraNia.Win32.Controls.GradientPanel();
            this.cbAspectRatio = new global::System.Windows.Forms.CheckBox();
            this.pnlValues = new global::System.Windows.Forms.Panel();
            this.txtHeight = new global::System.Windows.Forms.TextBox();
            this.lblHeight = new global::System.Windows.Forms.Label();
            this.txtWidth = new global::System.Windows.Forms.TextBox();
            this.lblWidth = new global::System.Windows.Forms.Label();
            this.cbFreeResize = new global::System.Windows.Forms.CheckBox();
            this.lblZeroValue = new global::System.Windows.Forms.Label();
            this.lblMinValue = new global::System.Windows.Forms.Label();
            this.lblMaxValue = new global::System.Windows.Forms.Label();
            this.lblPercentage = new global::System.Windows.Forms.Label();
            this.sldResizePercentage = new global::System.Windows.Forms.TrackBar();
            this.lblResizePercent = new global::System.Windows.Forms.Label();
            this.btnCancel = new global::System.Windows.Forms.Button();
            this.btnOK = new global::System.Windows.Forms.Button();
            this.epResizeValues = new global::System.Windows.Forms.ErrorProvider(this.components);
            this.gpMainPanel.SuspendLayout();
            this.gpGridPanel.SuspendLayout();
            this.pnlValues.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.sldResizePercentage).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.epResizeValues).BeginInit();
            this.SuspendLayout();
            // 
            // gpMainPanel
            // 
            this.gpMainPanel.BorderColor = global::System.Drawing.Color.Transparent;
            this.gpMainPanel.Controls.Add(this.gpGridPanel);
            this.gpMainPanel.Controls.Add(this.btnCancel);
            this.gpMainPanel.Controls.Add(this.btnOK);
            this.gpMainPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.gpMainPanel.GradientEndColor = global::System.Drawing.Color.FromArgb(((int)(((byte)255))), ((int)(((byte)189))), ((int)(((byte)105))));
            this.gpMainPanel.GradientStartColor = global::System.Drawing.Color.FromArgb(((int)(((byte)255))), ((int)(((byte)189))), ((int)(((byte)105))));
            this.gpMainPanel.Image = null;
            this.gpMainPanel.ImageLocation = new global::System.Drawing.Point(4, 4);
            this.gpMainPanel.Location = new global::System.Drawing.Point(0, 0);
            this.gpMainPanel.Name = "gpMainPanel";
            this.gpMainPanel.RoundCornerRadius = 1;
            this.gpMainPanel.ShadowOffSet = 0;
            this.gpMainPanel.Size = new global::System.Drawing.Size(272, 187);
            this.gpMainPanel.TabIndex = 12;
            // 
            // gpGridPanel
            // 
            this.gpGridPanel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
                        | global::System.Windows.Forms.AnchorStyles.Left) 
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.gpGridPanel.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)105))), ((int)(((byte)144))), ((int)(((byte)255))));
            this.gpGridPanel.Controls.Add(this.cbAspectRatio);
            this.gpGridPanel.Controls.Add(this.pnlValues);
            this.gpGridPanel.Controls.Add(this.cbFreeResize);
            this.gpGridPanel.Controls.Add(this.lblZeroValue);
            this.gpGridPanel.Controls.Add(this.lblMinValue);
            this.gpGridPanel.Controls.Add(this.lblMaxValue);
            this.gpGridPanel.Controls.Add(this.lblPercentage);
            this.gpGridPanel.Controls.Add(this.sldResizePercentage);
            this.gpGridPanel.Controls.Add(this.lblResizePercent);
            this.gpGridPanel.GradientEndColor = global::System.Drawing.Color.White;
            this.gpGridPanel.GradientStartColor = global::System.Drawing.Color.White;
            this.gpGridPanel.Image = null;
            this.gpGridPanel.ImageLocation = new global::System.Drawing.Point(4, 4);
            this.gpGridPanel.Location = new global::System.Drawing.Point(4, 3);
            this.gpGridPanel.Name = "gpGridPanel";
            this.gpGridPanel.ShadowOffSet = 0;
            this.gpGridPanel.Size = new global::System.Drawing.Size(264, 149);
            this.gpGridPanel.TabIndex = 11;
            // 
            // cbAspectRatio
            // 
            this.cbAspectRatio.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.cbAspectRatio.AutoSize = true;
            this.cbAspectRatio.BackColor = global::System.Drawing.Color.Transparent;
            this.cbAspectRatio.Enabled = false;
            this.cbAspectRatio.Location = new global::System.Drawing.Point(165, 82);
            this.cbAspectRatio.Name = "cbAspectRatio";
            this.cbAspectRatio.Size = new global::System.Drawing.Size(94, 17);
            this.cbAspectRatio.TabIndex = 14;
            this.cbAspectRatio.Text = "Maintain Ratio";
            this.cbAspectRatio.UseVisualStyleBackColor = false;
            // 
            // pnlValues
            // 
            this.pnlValues.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left) 
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.pnlValues.BackColor = global::System.Drawing.Color.Transparent;
            this.pnlValues.Controls.Add(this.txtHeight);
            this.pnlValues.Controls.Add(this.lblHeight);
            this.pnlValues.Controls.Add(this.txtWidth);
            this.pnlValues.Controls.Add(this.lblWidth);
            this.pnlValues.Enabled = false;
            this.pnlValues.Location = new global::System.Drawing.Point(4, 105);
            this.pnlValues.Name = "pnlValues";
            this.pnlValues.Size = new global::System.Drawing.Size(255, 35);
            this.pnlValues.TabIndex = 13;
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new global::System.Drawing.Point(175, 8);
            this.txtHeight.MaxLength = 5;
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new global::System.Drawing.Size(50, 20);
            this.txtHeight.TabIndex = 10;
            // 
            // lblHeight
            // 
            this.lblHeight.Location = new global::System.Drawing.Point(130, 8);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new global::System.Drawing.Size(46, 20);
            this.lblHeight.TabIndex = 9;
            this.lblHeight.Text = "Height:";
            this.lblHeight.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new global::System.Drawing.Point(56, 7);
            this.txtWidth.MaxLength = 5;
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new global::System.Drawing.Size(50, 20);
            this.txtWidth.TabIndex = 8;
            // 
            // lblWidth
            // 
            this.lblWidth.Location = new global::System.Drawing.Point(11, 7);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new global::System.Drawing.Size(46, 20);
            this.lblWidth.TabIndex = 7;
            this.lblWidth.Text = "Width:";
            this.lblWidth.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbFreeResize
            // 
            this.cbFreeResize.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.cbFreeResize.AutoSize = true;
            this.cbFreeResize.BackColor = global::System.Drawing.Color.Transparent;
            this.cbFreeResize.Location = new global::System.Drawing.Point(10, 82);
            this.cbFreeResize.Name = "cbFreeResize";
            this.cbFreeResize.Size = new global::System.Drawing.Size(82, 17);
            this.cbFreeResize.TabIndex = 12;
            this.cbFreeResize.Text = "Free Resize";
            this.cbFreeResize.UseVisualStyleBackColor = false;
            // 
            // lblZeroValue
            // 
            this.lblZeroValue.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top)));
            this.lblZeroValue.AutoSize = true;
            this.lblZeroValue.BackColor = global::System.Drawing.Color.Transparent;
            this.lblZeroValue.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 6.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblZeroValue.Location = new global::System.Drawing.Point(124, 54);
            this.lblZeroValue.Name = "lblZeroValue";
            this.lblZeroValue.Size = new global::System.Drawing.Size(18, 12);
            this.lblZeroValue.TabIndex = 11;
            this.lblZeroValue.Text = "0%";
            // 
            // lblMinValue
            // 
            this.lblMinValue.AutoSize = true;
            this.lblMinValue.BackColor = global::System.Drawing.Color.Transparent;
            this.lblMinValue.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 6.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinValue.Location = new global::System.Drawing.Point(1, 54);
            this.lblMinValue.Name = "lblMinValue";
            this.lblMinValue.Size = new global::System.Drawing.Size(31, 12);
            this.lblMinValue.TabIndex = 10;
            this.lblMinValue.Text = "-100%";
            // 
            // lblMaxValue
            // 
            this.lblMaxValue.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.lblMaxValue.AutoSize = true;
            this.lblMaxValue.BackColor = global::System.Drawing.Color.Transparent;
            this.lblMaxValue.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 6.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxValue.Location = new global::System.Drawing.Point(233, 54);
            this.lblMaxValue.Name = "lblMaxValue";
            this.lblMaxValue.Size = new global::System.Drawing.Size(28, 12);
            this.lblMaxValue.TabIndex = 9;
            this.lblMaxValue.Text = "100%";
            // 
            // lblPercentage
            // 
            this.lblPercentage.AutoSize = true;
            this.lblPercentage.BackColor = global::System.Drawing.Color.Transparent;
            this.lblPercentage.Location = new global::System.Drawing.Point(89, 5);
            this.lblPercentage.Name = "lblPercentage";
            this.lblPercentage.Size = new global::System.Drawing.Size(21, 13);
            this.lblPercentage.TabIndex = 8;
            this.lblPercentage.Text = "0%";
            // 
            // sldResizePercentage
            // 
            this.sldResizePercentage.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
            this.sldResizePercentage.BackColor = global::System.Drawing.Color.White;
            this.sldResizePercentage.LargeChange = 1;
            this.sldResizePercentage.Location = new global::System.Drawing.Point(3, 21);
            this.sldResizePercentage.Maximum = 20;
            this.sldResizePercentage.Name = "sldResizePercentage";
            this.sldResizePercentage.Size = new global::System.Drawing.Size(258, 45);
            this.sldResizePercentage.TabIndex = 7;
            this.sldResizePercentage.TickStyle = global::System.Windows.Forms.TickStyle.Both;
            this.sldResizePercentage.Value = 10;
            // 
            // lblResizePercent
            // 
            this.lblResizePercent.AutoSize = true;
            this.lblResizePercent.BackColor = global::System.Drawing.Color.Transparent;
            this.lblResizePercent.Location = new global::System.Drawing.Point(8, 5);
            this.lblResizePercent.Name = "lblResizePercent";
            this.lblResizePercent.Size = new global::System.Drawing.Size(82, 13);
            this.lblResizePercent.TabIndex = 6;
            this.lblResizePercent.Text = "Resize Percent:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)206))), ((int)(((byte)224))), ((int)(((byte)245))));
            this.btnCancel.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)105))), ((int)(((byte)144))), ((int)(((byte)255))));
            this.btnCancel.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)105))), ((int)(((byte)144))), ((int)(((byte)210))));
            this.btnCancel.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)174))), ((int)(((byte)203))), ((int)(((byte)239))));
            this.btnCancel.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)43))), ((int)(((byte)85))), ((int)(((byte)151))));
            this.btnCancel.Location = new global::System.Drawing.Point(201, 158);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new global::System.Drawing.Size(65, 24);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)206))), ((int)(((byte)224))), ((int)(((byte)245))));
            this.btnOK.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.btnOK.FlatAppearance.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)105))), ((int)(((byte)144))), ((int)(((byte)255))));
            this.btnOK.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)105))), ((int)(((byte)144))), ((int)(((byte)210))));
            this.btnOK.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)174))), ((int)(((byte)203))), ((int)(((byte)239))));
            this.btnOK.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)43))), ((int)(((byte)85))), ((int)(((byte)151))));
            this.btnOK.Location = new global::System.Drawing.Point(130, 158);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new global::System.Drawing.Size(65, 24);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // epResizeValues
            // 
            this.epResizeValues.ContainerControl = this;
            // 
            // DlgResizeImage
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(272, 187);
            this.Controls.Add(this.gpMainPanel);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgResizeImage";
            this.ShowInTaskbar = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Resize Image...";
            this.gpMainPanel.ResumeLayout(false);
            this.gpGridPanel.ResumeLayout(false);
            this.gpGridPanel.PerformLayout();
            this.pnlValues.ResumeLayout(false);
            this.pnlValues.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.sldResizePercentage).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.epResizeValues).EndInit();
            this.ResumeLayout(false);
        }

        private global::CyraNia.Win32.Controls.GradientPanel gpMainPanel { 
            get { return this._gpMainPanel; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._gpMainPanel = value;
            } 
        }
        private global::CyraNia.Win32.Controls.GradientPanel _gpMainPanel;
        
        private global::CyraNia.Win32.Controls.GradientPanel gpGridPanel { 
            get { return this._gpGridPanel; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._gpGridPanel = value;
            } 
        }
        private global::CyraNia.Win32.Controls.GradientPanel _gpGridPanel;
        
        internal virtual global::System.Windows.Forms.CheckBox cbAspectRatio { 
            get { return this._cbAspectRatio; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                global::System.EventHandler value_CheckedChanged = new global::System.EventHandler(this.cbAspectRatio_CheckedChanged);
                if (this._cbAspectRatio != null)
                {
                    this._cbAspectRatio.CheckedChanged -= value_CheckedChanged;
                }
                this._cbAspectRatio = value;
                if (this._cbAspectRatio != null)
                {
                    this._cbAspectRatio.CheckedChanged += value_CheckedChanged;
                }
            } 
        }
        private global::System.Windows.Forms.CheckBox _cbAspectRatio;
        
        internal virtual global::System.Windows.Forms.Panel pnlValues { 
            get { return this._pnlValues; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._pnlValues = value;
            } 
        }
        private global::System.Windows.Forms.Panel _pnlValues;
        
        internal virtual global::System.Windows.Forms.TextBox txtHeight { 
            get { return this._txtHeight; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._txtHeight = value;
            } 
        }
        private global::System.Windows.Forms.TextBox _txtHeight;
        
        internal virtual global::System.Windows.Forms.Label lblHeight { 
            get { return this._lblHeight; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._lblHeight = value;
            } 
        }
        private global::System.Windows.Forms.Label _lblHeight;
        
        internal virtual global::System.Windows.Forms.TextBox txtWidth { 
            get { return this._txtWidth; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._txtWidth = value;
            } 
        }
        private global::System.Windows.Forms.TextBox _txtWidth;
        
        internal virtual global::System.Windows.Forms.Label lblWidth { 
            get { return this._lblWidth; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._lblWidth = value;
            } 
        }
        private global::System.Windows.Forms.Label _lblWidth;
        
        internal virtual global::System.Windows.Forms.CheckBox cbFreeResize { 
            get { return this._cbFreeResize; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                global::System.EventHandler value_CheckedChanged = new global::System.EventHandler(this.cbFreeResize_CheckedChanged);
                if (this._cbFreeResize != null)
                {
                    this._cbFreeResize.CheckedChanged -= value_CheckedChanged;
                }
                this._cbFreeResize = value;
                if (this._cbFreeResize != null)
                {
                    this._cbFreeResize.CheckedChanged += value_CheckedChanged;
                }
            } 
        }
        private global::System.Windows.Forms.CheckBox _cbFreeResize;
        
        private global::System.Windows.Forms.Label lblZeroValue { 
            get { return this._lblZeroValue; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._lblZeroValue = value;
            } 
        }
        private global::System.Windows.Forms.Label _lblZeroValue;
        
        private global::System.Windows.Forms.Label lblMinValue { 
            get { return this._lblMinValue; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._lblMinValue = value;
            } 
        }
        private global::System.Windows.Forms.Label _lblMinValue;
        
        private global::System.Windows.Forms.Label lblMaxValue { 
            get { return this._lblMaxValue; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._lblMaxValue = value;
            } 
        }
        private global::System.Windows.Forms.Label _lblMaxValue;
        
        private global::System.Windows.Forms.Label lblPercentage { 
            get { return this._lblPercentage; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._lblPercentage = value;
            } 
        }
        private global::System.Windows.Forms.Label _lblPercentage;
        
        internal virtual global::System.Windows.Forms.TrackBar sldResizePercentage { 
            get { return this._sldResizePercentage; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                global::System.EventHandler value_ValueChanged = new global::System.EventHandler(this.sldResizePercentage_ValueChanged);
                if (this._sldResizePercentage != null)
                {
                    this._sldResizePercentage.ValueChanged -= value_ValueChanged;
                }
                this._sldResizePercentage = value;
                if (this._sldResizePercentage != null)
                {
                    this._sldResizePercentage.ValueChanged += value_ValueChanged;
                }
            } 
        }
        private global::System.Windows.Forms.TrackBar _sldResizePercentage;
        
        internal virtual global::System.Windows.Forms.Label lblResizePercent { 
            get { return this._lblResizePercent; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._lblResizePercent = value;
            } 
        }
        private global::System.Windows.Forms.Label _lblResizePercent;
        
        private global::System.Windows.Forms.Button btnCancel { 
            get { return this._btnCancel; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                global::System.EventHandler value_Click = new global::System.EventHandler(this.CancelButton_Click);
                if (this._btnCancel != null)
                {
                    this._btnCancel.Click -= value_Click;
                }
                this._btnCancel = value;
                if (this._btnCancel != null)
                {
                    this._btnCancel.Click += value_Click;
                }
            } 
        }
        private global::System.Windows.Forms.Button _btnCancel;
        
        private global::System.Windows.Forms.Button btnOK { 
            get { return this._btnOK; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                global::System.EventHandler value_Click = new global::System.EventHandler(this.OKButton_Click);
                if (this._btnOK != null)
                {
                    this._btnOK.Click -= value_Click;
                }
                this._btnOK = value;
                if (this._btnOK != null)
                {
                    this._btnOK.Click += value_Click;
                }
            } 
        }
        private global::System.Windows.Forms.Button _btnOK;
        
        private global::System.Windows.Forms.ErrorProvider epResizeValues { 
            get { return this._epResizeValues; } 
            
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set { 
                this._epResizeValues = value;
            } 
        }
        private global::System.Windows.Forms.ErrorProvider _epResizeValues;
    }
}
