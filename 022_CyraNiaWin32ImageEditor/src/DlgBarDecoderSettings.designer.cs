using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CyraNia.Win32.Controls;
using static CyraNia.Win32.Imaging.ImgBarDecoder;
using CyraNia.Win32.Utilities;

namespace CyraNia.Win32.ImageEditor
{
    [DesignerGenerated()]
    public partial class DlgBarDecoderSettings : Form
    {
        private System.ComponentModel.IContainer components;

        public DlgBarDecoderSettings()
        {
            Load += this.DlgBarDecoderSettings_Load;
            m_SelectedBarcodeType = 0;
            m_SelectedBarcodeOrientation = 0;
            m_SelectedStopOnFirstResult = false;
            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgBarDecoderSettings));
            gpMainPanel = new GradientPanel();
            gpGridPanel = new GradientPanel();
            cbStopOnFirstResult = new CheckBox();
            cmbBarcodeOrientation = new ComboBox();
            lblBarcodeOrientation = new Label();
            cmbBarcodeType = new ComboBox();
            lblBarcodeType = new Label();
            btnCancel = new Button();
            btnOK = new Button();
            gpMainPanel.SuspendLayout();
            gpGridPanel.SuspendLayout();
            SuspendLayout();
            // 
            // gpMainPanel
            // 
            gpMainPanel.BorderColor = Color.Transparent;
            gpMainPanel.Controls.Add(gpGridPanel);
            gpMainPanel.Controls.Add(btnCancel);
            gpMainPanel.Controls.Add(btnOK);
            gpMainPanel.Dock = DockStyle.Fill;
            gpMainPanel.GradientEndColor = Color.FromArgb(255, 189, 105);
            gpMainPanel.GradientStartColor = Color.FromArgb(255, 189, 105);
            gpMainPanel.Image = null;
            gpMainPanel.ImageLocation = new Point(4, 4);
            gpMainPanel.Location = new Point(0, 0);
            gpMainPanel.Name = "gpMainPanel";
            gpMainPanel.RoundCornerRadius = 1;
            gpMainPanel.ShadowOffSet = 0;
            gpMainPanel.Size = new Size(229, 152);
            gpMainPanel.TabIndex = 13;
            // 
            // gpGridPanel
            // 
            gpGridPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gpGridPanel.BorderColor = Color.FromArgb(105, 144, 255);
            gpGridPanel.Controls.Add(cbStopOnFirstResult);
            gpGridPanel.Controls.Add(cmbBarcodeOrientation);
            gpGridPanel.Controls.Add(lblBarcodeOrientation);
            gpGridPanel.Controls.Add(cmbBarcodeType);
            gpGridPanel.Controls.Add(lblBarcodeType);
            gpGridPanel.GradientEndColor = Color.White;
            gpGridPanel.GradientStartColor = Color.White;
            gpGridPanel.Image = null;
            gpGridPanel.ImageLocation = new Point(4, 4);
            gpGridPanel.Location = new Point(4, 3);
            gpGridPanel.Name = "gpGridPanel";
            gpGridPanel.ShadowOffSet = 0;
            gpGridPanel.Size = new Size(221, 114);
            gpGridPanel.TabIndex = 11;
            // 
            // cbStopOnFirstResult
            // 
            cbStopOnFirstResult.AutoSize = true;
            cbStopOnFirstResult.BackColor = Color.Transparent;
            cbStopOnFirstResult.Location = new Point(22, 89);
            cbStopOnFirstResult.Name = "cbStopOnFirstResult";
            cbStopOnFirstResult.Size = new Size(110, 17);
            cbStopOnFirstResult.TabIndex = 13;
            cbStopOnFirstResult.Text = "Stop on first result";
            cbStopOnFirstResult.UseVisualStyleBackColor = false;
            // 
            // cmbBarcodeOrientation
            // 
            cmbBarcodeOrientation.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbBarcodeOrientation.FormattingEnabled = true;
            cmbBarcodeOrientation.Location = new Point(9, 62);
            cmbBarcodeOrientation.Name = "cmbBarcodeOrientation";
            cmbBarcodeOrientation.Size = new Size(149, 21);
            cmbBarcodeOrientation.TabIndex = 3;
            // 
            // lblBarcodeOrientation
            // 
            lblBarcodeOrientation.AutoSize = true;
            lblBarcodeOrientation.BackColor = Color.Transparent;
            lblBarcodeOrientation.Location = new Point(6, 46);
            lblBarcodeOrientation.Name = "lblBarcodeOrientation";
            lblBarcodeOrientation.Size = new Size(104, 13);
            lblBarcodeOrientation.TabIndex = 2;
            lblBarcodeOrientation.Text = "Barcode Orientation:";
            // 
            // cmbBarcodeType
            // 
            cmbBarcodeType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbBarcodeType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbBarcodeType.FormattingEnabled = true;
            cmbBarcodeType.Location = new Point(9, 22);
            cmbBarcodeType.Name = "cmbBarcodeType";
            cmbBarcodeType.Size = new Size(202, 21);
            cmbBarcodeType.TabIndex = 1;
            // 
            // lblBarcodeType
            // 
            lblBarcodeType.AutoSize = true;
            lblBarcodeType.BackColor = Color.Transparent;
            lblBarcodeType.Location = new Point(6, 6);
            lblBarcodeType.Name = "lblBarcodeType";
            lblBarcodeType.Size = new Size(77, 13);
            lblBarcodeType.TabIndex = 0;
            lblBarcodeType.Text = "Barcode Type:";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.BackColor = Color.FromArgb(206, 224, 245);
            btnCancel.Cursor = Cursors.Hand;
            btnCancel.FlatAppearance.BorderColor = Color.FromArgb(105, 144, 255);
            btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(105, 144, 210);
            btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(174, 203, 239);
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.ForeColor = Color.FromArgb(43, 85, 151);
            btnCancel.Location = new Point(158, 123);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(65, 24);
            btnCancel.TabIndex = 10;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.BackColor = Color.FromArgb(206, 224, 245);
            btnOK.Cursor = Cursors.Hand;
            btnOK.FlatAppearance.BorderColor = Color.FromArgb(105, 144, 255);
            btnOK.FlatAppearance.MouseDownBackColor = Color.FromArgb(105, 144, 210);
            btnOK.FlatAppearance.MouseOverBackColor = Color.FromArgb(174, 203, 239);
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.ForeColor = Color.FromArgb(43, 85, 151);
            btnOK.Location = new Point(87, 123);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(65, 24);
            btnOK.TabIndex = 9;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = false;
            // 
            // DlgBarDecoderSettings
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(229, 152);
            Controls.Add(gpMainPanel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgBarDecoderSettings";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BarDecoder Settings...";
            gpMainPanel.ResumeLayout(false);
            gpGridPanel.ResumeLayout(false);
            gpGridPanel.PerformLayout();
            ResumeLayout(false);
        }

        private GradientPanel _gpMainPanel;

        private GradientPanel gpMainPanel
        {
            [DebuggerNonUserCode()]
            get
            {
                return _gpMainPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                _gpMainPanel = value;
            }
        }

        private GradientPanel _gpGridPanel;

        private GradientPanel gpGridPanel
        {
            [DebuggerNonUserCode()]
            get
            {
                return _gpGridPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                _gpGridPanel = value;
            }
        }

        private CheckBox _cbStopOnFirstResult;

        private CheckBox cbStopOnFirstResult
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cbStopOnFirstResult;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                _cbStopOnFirstResult = value;
            }
        }

        private ComboBox _cmbBarcodeOrientation;

        private ComboBox cmbBarcodeOrientation
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cmbBarcodeOrientation;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                _cmbBarcodeOrientation = value;
            }
        }

        private Label _lblBarcodeOrientation;

        private Label lblBarcodeOrientation
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblBarcodeOrientation;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                _lblBarcodeOrientation = value;
            }
        }

        private ComboBox _cmbBarcodeType;

        private ComboBox cmbBarcodeType
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cmbBarcodeType;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                _cmbBarcodeType = value;
            }
        }

        private Label _lblBarcodeType;

        private Label lblBarcodeType
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblBarcodeType;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                _lblBarcodeType = value;
            }
        }

        private Button _btnCancel;

        private Button btnCancel
        {
            [DebuggerNonUserCode()]
            get
            {
                return _btnCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                var withEventsField_btnCancel = _btnCancel;
                if (withEventsField_btnCancel is object)
                {
                    withEventsField_btnCancel.Click -= CancelButton_Click;
                }

                _btnCancel = value;
                if (_btnCancel is object)
                {
                    _btnCancel.Click += CancelButton_Click;
                }
            }
        }

        private Button _btnOK;

        private Button btnOK
        {
            [DebuggerNonUserCode()]
            get
            {
                return _btnOK;
            }

            [MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode()]
            set
            {
                var withEventsField_btnOK = _btnOK;
                if (withEventsField_btnOK is object)
                {
                    withEventsField_btnOK.Click -= OKButton_Click;
                }

                _btnOK = value;
                if (_btnOK is object)
                {
                    _btnOK.Click += OKButton_Click;
                }
            }
        }
    }
}
