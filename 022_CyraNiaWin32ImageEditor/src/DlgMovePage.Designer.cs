namespace CyraNia.Win32.ImageEditor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using CyraNia.Win32.Controls;
    using Microsoft.VisualBasic.CompilerServices;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Threading;

    [DesignerGenerated()]
    public partial class DlgMovePage : Form
    {
        private System.ComponentModel.IContainer components;
        private static List<WeakReference> __ENCList = new List<WeakReference>();

        [DebuggerNonUserCode()]
        public DlgMovePage()
        {
            __ENCAddToList(this);
            InitializeComponent();
        }

        [DebuggerNonUserCode()]
        private static void __ENCAddToList(object value)
        {
            Monitor.Enter(__ENCList);
            try
            {
                if (__ENCList.Count == __ENCList.Capacity)
                {
                    int num3 = 0;
                    int num4 = (__ENCList.Count - 1);
                    int num5 = 0;
                    while (num5 <= num4)
                    {
                        WeakReference reference = __ENCList[num5];
                        if (reference.IsAlive)
                        {
                            if (num5 != num3)
                            {
                                __ENCList[num3] = __ENCList[num5];
                            }
                            num3++;
                        }
                        num5++;
                    }
                    __ENCList.RemoveRange(num3, (__ENCList.Count - num3));
                    __ENCList.Capacity = __ENCList.Count;
                }
                __ENCList.Add(new WeakReference(RuntimeHelpers.GetObjectValue(value)));
            }
            finally
            {
                Monitor.Exit(__ENCList);
            }
        }

        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMovePage));
            this.gpMainPanel = new GradientPanel();
            this.gpGridPanel = new GradientPanel();
            this.txtTo = new TextBox();
            this.lblTo = new Label();
            this.txtFrom = new TextBox();
            this.lblFrom = new Label();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.epPageValues = new ErrorProvider(this.components);
            this.gpMainPanel.SuspendLayout();
            this.gpGridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.epPageValues).BeginInit();
            this.SuspendLayout();
            //
            //gpMainPanel
            //
            this.gpMainPanel.BorderColor = Color.Transparent;
            this.gpMainPanel.Controls.Add(this.gpGridPanel);
            this.gpMainPanel.Controls.Add(this.btnCancel);
            this.gpMainPanel.Controls.Add(this.btnOK);
            this.gpMainPanel.Dock = DockStyle.Fill;
            this.gpMainPanel.GradientEndColor = Color.FromArgb(255, 189, 105);
            this.gpMainPanel.GradientStartColor = Color.FromArgb(255, 189, 105);
            this.gpMainPanel.Image = null;
            this.gpMainPanel.ImageLocation = new Point(4, 4);
            this.gpMainPanel.Location = new Point(0, 0);
            this.gpMainPanel.Name = "gpMainPanel";
            this.gpMainPanel.RoundCornerRadius = 1;
            this.gpMainPanel.ShadowOffSet = 0;
            this.gpMainPanel.Size = new Size(243, 113);
            this.gpMainPanel.TabIndex = 11;
            //
            //gpGridPanel
            //
            this.gpGridPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right));
            this.gpGridPanel.BorderColor = Color.FromArgb(105, 144, 255);
            this.gpGridPanel.Controls.Add(this.txtTo);
            this.gpGridPanel.Controls.Add(this.lblTo);
            this.gpGridPanel.Controls.Add(this.txtFrom);
            this.gpGridPanel.Controls.Add(this.lblFrom);
            this.gpGridPanel.GradientEndColor = Color.White;
            this.gpGridPanel.GradientStartColor = Color.White;
            this.gpGridPanel.Image = null;
            this.gpGridPanel.ImageLocation = new Point(4, 4);
            this.gpGridPanel.Location = new Point(4, 3);
            this.gpGridPanel.Name = "gpGridPanel";
            this.gpGridPanel.ShadowOffSet = 0;
            this.gpGridPanel.Size = new Size(235, 75);
            this.gpGridPanel.TabIndex = 11;
            //
            //txtTo
            //
            this.txtTo.Anchor = AnchorStyles.Bottom;
            this.txtTo.Location = new Point(152, 27);
            this.txtTo.MaxLength = 3;
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new Size(45, 20);
            this.txtTo.TabIndex = 10;
            this.txtTo.TextAlign = HorizontalAlignment.Center;
            //
            //lblTo
            //
            this.lblTo.Anchor = AnchorStyles.Bottom;
            this.lblTo.AutoSize = true;
            this.lblTo.BackColor = Color.Transparent;
            this.lblTo.Location = new Point(128, 30);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new Size(23, 13);
            this.lblTo.TabIndex = 9;
            this.lblTo.Text = "To:";
            //
            //txtFrom
            //
            this.txtFrom.Anchor = AnchorStyles.Bottom;
            this.txtFrom.Location = new Point(57, 27);
            this.txtFrom.MaxLength = 3;
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new Size(45, 20);
            this.txtFrom.TabIndex = 8;
            this.txtFrom.TextAlign = HorizontalAlignment.Center;
            //
            //lblFrom
            //
            this.lblFrom.Anchor = AnchorStyles.Bottom;
            this.lblFrom.AutoSize = true;
            this.lblFrom.BackColor = Color.Transparent;
            this.lblFrom.Location = new Point(23, 30);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new Size(33, 13);
            this.lblFrom.TabIndex = 7;
            this.lblFrom.Text = "From:";
            //
            //btnCancel
            //
            this.btnCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnCancel.BackColor = Color.FromArgb(206, 224, 245);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderColor = Color.FromArgb(105, 144, 255);
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(105, 144, 210);
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(174, 203, 239);
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.ForeColor = Color.FromArgb(43, 85, 151);
            this.btnCancel.Location = new Point(172, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(65, 24);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            //
            //btnOK
            //
            this.btnOK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnOK.BackColor = Color.FromArgb(206, 224, 245);
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.FlatAppearance.BorderColor = Color.FromArgb(105, 144, 255);
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.FromArgb(105, 144, 210);
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.FromArgb(174, 203, 239);
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.ForeColor = Color.FromArgb(43, 85, 151);
            this.btnOK.Location = new Point(101, 84);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(65, 24);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            //
            //epPageValues
            //
            this.epPageValues.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.epPageValues.ContainerControl = this;
            //
            //DlgMovePage
            //
            this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(243, 113);
            this.Controls.Add(this.gpMainPanel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMovePage";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Move Page...";
            this.gpMainPanel.ResumeLayout(false);
            this.gpGridPanel.ResumeLayout(false);
            this.gpGridPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.epPageValues).EndInit();
            this.ResumeLayout(false);
        }

        private GradientPanel _gpMainPanel;
        private GradientPanel gpMainPanel
        {
            [DebuggerNonUserCode()]
            get { return this._gpMainPanel; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { this._gpMainPanel = value; }
        }
        private GradientPanel _gpGridPanel;
        private GradientPanel gpGridPanel
        {
            [DebuggerNonUserCode()]
            get { return this._gpGridPanel; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { this._gpGridPanel = value; }
        }
        private TextBox _txtTo;
        private TextBox txtTo
        {
            [DebuggerNonUserCode()]
            get { return this._txtTo; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                KeyPressEventHandler val = new KeyPressEventHandler(this.OnlyNumbers);
                if (this._txtTo != null)
                {
                    this._txtTo.KeyPress -= val;
                }
                this._txtTo = value;
                if (this._txtTo != null)
                {
                    this._txtTo.KeyPress += val;
                }
            }
        }
        private Label _lblTo;
        private Label lblTo
        {
            [DebuggerNonUserCode()]
            get { return this._lblTo; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { this._lblTo = value; }
        }
        private TextBox _txtFrom;
        private TextBox txtFrom
        {
            [DebuggerNonUserCode()]
            get { return this._txtFrom; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                KeyPressEventHandler val = new KeyPressEventHandler(this.OnlyNumbers);
                if (this._txtFrom != null)
                {
                    this._txtFrom.KeyPress -= val;
                }
                this._txtFrom = value;
                if (this._txtFrom != null)
                {
                    this._txtFrom.KeyPress += val;
                }
            }
        }
        private Label _lblFrom;
        private Label lblFrom
        {
            [DebuggerNonUserCode()]
            get { return this._lblFrom; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { this._lblFrom = value; }
        }
        private Button _btnCancel;
        private Button btnCancel
        {
            [DebuggerNonUserCode()]
            get { return this._btnCancel; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                EventHandler val = new EventHandler(this.Cancel_Button_Click);
                if (this._btnCancel != null)
                {
                    this._btnCancel.Click -= val;
                }
                this._btnCancel = value;
                if (this._btnCancel != null)
                {
                    this._btnCancel.Click += val;
                }
            }
        }
        private Button _btnOK;
        private Button btnOK
        {
            [DebuggerNonUserCode()]
            get { return this._btnOK; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                EventHandler val = new EventHandler(this.OK_Button_Click);
                if (this._btnOK != null)
                {
                    this._btnOK.Click -= val;
                }
                this._btnOK = value;
                if (this._btnOK != null)
                {
                    this._btnOK.Click += val;
                }
            }
        }
        private ErrorProvider _epPageValues;
        private ErrorProvider epPageValues
        {
            [DebuggerNonUserCode()]
            get { return this._epPageValues; }
            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set { this._epPageValues = value; }
        }
    }
}
