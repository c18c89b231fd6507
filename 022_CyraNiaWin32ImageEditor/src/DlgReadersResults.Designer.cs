using System;
using System.Resources;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using CyraNia.Win32;
using CyraNia.Win32.ImageEditor;
using CyraNia.Win32.Controls;
using CyraNia.Win32.Imaging;

namespace CyraNia.Win32.ImageEditor
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class DlgReadersResults : System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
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
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.gpMainPanel = new CyraNia.Win32.Controls.GradientPanel();
            this.gpGridPanel = new CyraNia.Win32.Controls.GradientPanel();
            this.txtOCRResult = new System.Windows.Forms.TextBox();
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
            this.gpMainPanel.GradientEndColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(255)), Convert.ToInt32(Convert.ToByte(189)), Convert.ToInt32(Convert.ToByte(105)));
            this.gpMainPanel.GradientStartColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(255)), Convert.ToInt32(Convert.ToByte(189)), Convert.ToInt32(Convert.ToByte(105)));
            this.gpMainPanel.Image = null;
            this.gpMainPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.gpMainPanel.Location = new System.Drawing.Point(0, 0);
            this.gpMainPanel.Name = "gpMainPanel";
            this.gpMainPanel.RoundCornerRadius = 1;
            this.gpMainPanel.ShadowOffSet = 0;
            this.gpMainPanel.Size = new System.Drawing.Size(623, 453);
            this.gpMainPanel.TabIndex = 13;
            // 
            // gpGridPanel
            // 
            this.gpGridPanel.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.gpGridPanel.BorderColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(105)), Convert.ToInt32(Convert.ToByte(144)), Convert.ToInt32(Convert.ToByte(255)));
            this.gpGridPanel.Controls.Add(this.txtOCRResult);
            this.gpGridPanel.GradientEndColor = System.Drawing.Color.White;
            this.gpGridPanel.GradientStartColor = System.Drawing.Color.White;
            this.gpGridPanel.Image = null;
            this.gpGridPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.gpGridPanel.Location = new System.Drawing.Point(4, 3);
            this.gpGridPanel.Name = "gpGridPanel";
            this.gpGridPanel.ShadowOffSet = 0;
            this.gpGridPanel.Size = new System.Drawing.Size(615, 415);
            this.gpGridPanel.TabIndex = 11;
            // 
            // txtOCRResult
            // 
            this.txtOCRResult.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.txtOCRResult.Location = new System.Drawing.Point(3, 3);
            this.txtOCRResult.Multiline = true;
            this.txtOCRResult.Name = "txtOCRResult";
            this.txtOCRResult.Size = new System.Drawing.Size(609, 409);
            this.txtOCRResult.TabIndex = 12;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(206)), Convert.ToInt32(Convert.ToByte(224)), Convert.ToInt32(Convert.ToByte(245)));
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(105)), Convert.ToInt32(Convert.ToByte(144)), Convert.ToInt32(Convert.ToByte(255)));
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(105)), Convert.ToInt32(Convert.ToByte(144)), Convert.ToInt32(Convert.ToByte(210)));
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(174)), Convert.ToInt32(Convert.ToByte(203)), Convert.ToInt32(Convert.ToByte(239)));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(43)), Convert.ToInt32(Convert.ToByte(85)), Convert.ToInt32(Convert.ToByte(151)));
            this.btnCancel.Location = new System.Drawing.Point(552, 424);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 24);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Abort";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(206)), Convert.ToInt32(Convert.ToByte(224)), Convert.ToInt32(Convert.ToByte(245)));
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(105)), Convert.ToInt32(Convert.ToByte(144)), Convert.ToInt32(Convert.ToByte(255)));
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(105)), Convert.ToInt32(Convert.ToByte(144)), Convert.ToInt32(Convert.ToByte(210)));
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(174)), Convert.ToInt32(Convert.ToByte(203)), Convert.ToInt32(Convert.ToByte(239)));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(43)), Convert.ToInt32(Convert.ToByte(85)), Convert.ToInt32(Convert.ToByte(151)));
            this.btnOK.Location = new System.Drawing.Point(481, 424);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(65, 24);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // DlgReadersResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 453);
            this.Controls.Add(this.gpMainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgReadersResults";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Readers Results...";
            this.gpMainPanel.ResumeLayout(false);
            this.gpGridPanel.ResumeLayout(false);
            this.gpGridPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private GradientPanel _gpMainPanel;

        private GradientPanel gpMainPanel
        {
            [DebuggerNonUserCode()]
            get
            {
                return _gpMainPanel;
            }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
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

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _gpGridPanel = value;
            }
        }

        private TextBox _txtOCRResult;

        private TextBox txtOCRResult
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtOCRResult;
            }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _txtOCRResult = value;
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

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                EventHandler eventHandler = CancelButton_Click;
                if (_btnCancel != null)
                {
                    _btnCancel.Click -= eventHandler;
                }

                _btnCancel = value;
                if (_btnCancel != null)
                {
                    _btnCancel.Click += eventHandler;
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

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                EventHandler eventHandler = OKButton_Click;
                if (_btnOK != null)
                {
                    _btnOK.Click -= eventHandler;
                }

                _btnOK = value;
                if (_btnOK != null)
                {
                    _btnOK.Click += eventHandler;
                }
            }
        }

        public DlgReadersResults()
        {
            m_TextResult = null;
            m_ReaderType = ReaderInUse.OCRReader;
            m_ImgEditComponent = null;
            m_ImgBarDecoderComponent = null;
            InitializeComponent();
        }

        private string m_TextResult;

        public string TextResult
        {
            get
            {
                return m_TextResult;
            }

            set
            {
                txtOCRResult.Text = txtOCRResult.Text + value;
                m_TextResult = txtOCRResult.Text;
            }
        }

        public enum ReaderInUse : int
        {
            OCRReader = 0,
            BarcodeReader = 1
        }

        private ReaderInUse m_ReaderType;

        public ReaderInUse ReaderType
        {
            get
            {
                return m_ReaderType;
            }

            set
            {
                m_ReaderType = value;
            }
        }

        private ImgEdit m_ImgEditComponent;

        public ImgEdit ImgEditComponent
        {
            get
            {
                return m_ImgEditComponent;
            }

            set
            {
                m_ImgEditComponent = value;
            }
        }

        private ImgBarDecoder m_ImgBarDecoderComponent;

        public ImgBarDecoder ImgBarDecoderComponent
        {
            get
            {
                return m_ImgBarDecoderComponent;
            }

            set
            {
                m_ImgBarDecoderComponent = value;
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            switch (ReaderType)
            {
                case ReaderInUse.OCRReader:
                    {
                        if (ImgEditComponent is object)
                        {
                            ImgEditComponent.OCRImageAbort();
                        }

                        break;
                    }

                case ReaderInUse.BarcodeReader:
                    {
                        if (ImgBarDecoderComponent is object)
                        {
                            ImgBarDecoderComponent.AbortBarcodeRead();
                        }

                        break;
                    }
            }
        }
    }
}
