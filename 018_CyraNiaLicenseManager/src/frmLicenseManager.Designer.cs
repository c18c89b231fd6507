using System.ComponentModel;
using System.Windows.Forms;

namespace CyraNia.LicenseManager
{
    partial class frmLicenseManager
    {
        private IContainer components;
        private Label lblUnregistered;
        private Label lblRegistered;
        private Label lblCodeInfo;
        private TextBox txtRegCode;
        private Label lblCode;
        private Label lblTitle;
        private PictureBox pbUnregistered;
        private Button btnActivate;
        private Button btnClose;
        private Panel panel1;
        private Label lblServerStatus;
        private ToolTip ttStatus;
        private PictureBox pbServerStatus;
        private Button btnStartService;
        private LinkLabel lbAttachedLicense;
        private TabControl tcProducts;
        private TabPage tabPage1;
        private Label lblImgEdit;
        private Label lblImgThumbnails;
        private Label lblImgBarCoder;
        private Label lblImgScan;
        private Label lblImgAnnotations;
        private Label lblImgBardecoder;
        private TabPage tabPage2;
        private Label lblSLImgAnnotations;
        private Label lblSLImgEdit;
        private TabPage tabPage3;
        private Label lblWPFImgAnnotations;
        private Label lblWPFImgEdit;
        private Label lblWPFImgScan;
        private Label lblSLImgBarDecoder;
        private Label lblWPFImgBarDecoder;
        private Label lblWPFImgThumbnails;
        private Label lblSLImgThumbnails;
        private Label lblSLImgBarCoder;
        private Label lblWPFImgBarCoder;
        private LinkLabel lbLoadLicense;
        private TabPage tabPage4;
        private Label lblWebImgAnnotations;
        private Label lblWebImgEdit;
        private Label lblWebImgBarCoder;
        private Label lblWebImgThumbnails;
        private Label lblWebImgBarDecoder;
        private Label lblWebImgScan;
        private RadioButton rbASPMVC;
        private RadioButton rbASPForms;
        private RadioButton rbWin32;
        private RadioButton rbWPF;
        private Button btnDeactivate;
        private PictureBox pbServerRegistration;
        private RadioButton rbJavascript;
        private TabPage tabPage5;
        private Label lblBlazorImgBarCoder;
        private Label lblBlazorImgThumbnails;
        private Label lblBlazorImgBarDecoder;
        private Label lblBlazorImgScan;
        private Label lblBlazorImgAnnotations;
        private Label lblBlazorImgEdit;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.pbUnregistered = new PictureBox();
            this.lblRegistered = new Label();
            this.lblUnregistered = new Label();
            this.lblCode = new Label();
            this.txtRegCode = new TextBox();
            this.lblCodeInfo = new Label();
            this.lbLoadLicense = new LinkLabel();
            this.lbAttachedLicense = new LinkLabel();
            this.rbWin32 = new RadioButton();
            this.rbWPF = new RadioButton();
            this.rbASPForms = new RadioButton();
            this.rbASPMVC = new RadioButton();
            this.rbJavascript = new RadioButton();
            this.tcProducts = new TabControl();
            this.tabPage1 = new TabPage();
            this.lblImgEdit = new Label();
            this.lblImgThumbnails = new Label();
            this.lblImgScan = new Label();
            this.lblImgBardecoder = new Label();
            this.lblImgAnnotations = new Label();
            this.lblImgBarCoder = new Label();
            this.tabPage2 = new TabPage();
            this.lblSLImgEdit = new Label();
            this.lblSLImgAnnotations = new Label();
            this.lblSLImgBarDecoder = new Label();
            this.lblSLImgThumbnails = new Label();
            this.lblSLImgBarCoder = new Label();
            this.tabPage3 = new TabPage();
            this.lblWPFImgEdit = new Label();
            this.lblWPFImgAnnotations = new Label();
            this.lblWPFImgScan = new Label();
            this.lblWPFImgBarDecoder = new Label();
            this.lblWPFImgThumbnails = new Label();
            this.lblWPFImgBarCoder = new Label();
            this.tabPage4 = new TabPage();
            this.lblWebImgEdit = new Label();
            this.lblWebImgAnnotations = new Label();
            this.lblWebImgScan = new Label();
            this.lblWebImgBarDecoder = new Label();
            this.lblWebImgThumbnails = new Label();
            this.lblWebImgBarCoder = new Label();
            this.tabPage5 = new TabPage();
            this.lblBlazorImgEdit = new Label();
            this.lblBlazorImgAnnotations = new Label();
            this.lblBlazorImgScan = new Label();
            this.lblBlazorImgBarDecoder = new Label();
            this.lblBlazorImgThumbnails = new Label();
            this.lblBlazorImgBarCoder = new Label();
            this.panel1 = new Panel();
            this.pbServerStatus = new PictureBox();
            this.lblServerStatus = new Label();
            this.pbServerRegistration = new PictureBox();
            this.btnStartService = new Button();
            this.btnActivate = new Button();
            this.btnDeactivate = new Button();
            this.btnClose = new Button();
            this.ttStatus = new ToolTip(this.components);
            ((ISupportInitialize)(this.pbUnregistered)).BeginInit();
            ((ISupportInitialize)(this.pbServerStatus)).BeginInit();
            ((ISupportInitialize)(this.pbServerRegistration)).BeginInit();
            this.tcProducts.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "CyraNia License Manager";
            //
            // pbUnregistered
            //
            this.pbUnregistered.Image = global::CyraNia.LicenseManager.Properties.Resources.NotRegistered;
            this.pbUnregistered.Location = new System.Drawing.Point(476, 12);
            this.pbUnregistered.Name = "pbUnregistered";
            this.pbUnregistered.Size = new System.Drawing.Size(48, 48);
            this.pbUnregistered.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbUnregistered.TabStop = false;
            //
            // lblRegistered
            //
            this.lblRegistered.AutoSize = true;
            this.lblRegistered.ForeColor = System.Drawing.Color.Green;
            this.lblRegistered.Location = new System.Drawing.Point(12, 40);
            this.lblRegistered.Name = "lblRegistered";
            this.lblRegistered.Text = "Registered";
            this.lblRegistered.Visible = false;
            //
            // lblUnregistered
            //
            this.lblUnregistered.AutoSize = true;
            this.lblUnregistered.ForeColor = System.Drawing.Color.Red;
            this.lblUnregistered.Location = new System.Drawing.Point(12, 40);
            this.lblUnregistered.Name = "lblUnregistered";
            this.lblUnregistered.Text = "Not registered";
            //
            // lblCode
            //
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(12, 72);
            this.lblCode.Name = "lblCode";
            this.lblCode.Text = "Registration code:";
            //
            // txtRegCode
            //
            this.txtRegCode.Location = new System.Drawing.Point(130, 69);
            this.txtRegCode.Name = "txtRegCode";
            this.txtRegCode.ReadOnly = true;
            this.txtRegCode.Size = new System.Drawing.Size(394, 20);
            this.txtRegCode.TabIndex = 0;
            //
            // lblCodeInfo
            //
            this.lblCodeInfo.Location = new System.Drawing.Point(12, 96);
            this.lblCodeInfo.Name = "lblCodeInfo";
            this.lblCodeInfo.Size = new System.Drawing.Size(512, 30);
            //
            // lbLoadLicense
            //
            this.lbLoadLicense.AutoSize = true;
            this.lbLoadLicense.Location = new System.Drawing.Point(12, 132);
            this.lbLoadLicense.Name = "lbLoadLicense";
            this.lbLoadLicense.TabIndex = 1;
            this.lbLoadLicense.TabStop = true;
            this.lbLoadLicense.Text = "Load license";
            this.lbLoadLicense.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lbLoadLicense_LinkClicked);
            //
            // lbAttachedLicense
            //
            this.lbAttachedLicense.AutoSize = true;
            this.lbAttachedLicense.Location = new System.Drawing.Point(110, 132);
            this.lbAttachedLicense.Name = "lbAttachedLicense";
            this.lbAttachedLicense.TabIndex = 2;
            this.lbAttachedLicense.TabStop = true;
            this.lbAttachedLicense.Text = "Attach license for:";
            this.lbAttachedLicense.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lbAttachedLicense_LinkClicked);
            //
            // rbWin32
            //
            this.rbWin32.AutoSize = true;
            this.rbWin32.Location = new System.Drawing.Point(12, 154);
            this.rbWin32.Name = "rbWin32";
            this.rbWin32.TabIndex = 3;
            this.rbWin32.Text = "Win32";
            this.rbWin32.Checked = true;
            //
            // rbWPF
            //
            this.rbWPF.AutoSize = true;
            this.rbWPF.Location = new System.Drawing.Point(82, 154);
            this.rbWPF.Name = "rbWPF";
            this.rbWPF.TabIndex = 4;
            this.rbWPF.Text = "WPF";
            //
            // rbASPForms
            //
            this.rbASPForms.AutoSize = true;
            this.rbASPForms.Location = new System.Drawing.Point(142, 154);
            this.rbASPForms.Name = "rbASPForms";
            this.rbASPForms.TabIndex = 5;
            this.rbASPForms.Text = "ASP.NET Forms";
            //
            // rbASPMVC
            //
            this.rbASPMVC.AutoSize = true;
            this.rbASPMVC.Location = new System.Drawing.Point(252, 154);
            this.rbASPMVC.Name = "rbASPMVC";
            this.rbASPMVC.TabIndex = 6;
            this.rbASPMVC.Text = "ASP.NET MVC";
            //
            // rbJavascript
            //
            this.rbJavascript.AutoSize = true;
            this.rbJavascript.Location = new System.Drawing.Point(357, 154);
            this.rbJavascript.Name = "rbJavascript";
            this.rbJavascript.TabIndex = 7;
            this.rbJavascript.Text = "JavaScript";
            //
            // tcProducts
            //
            this.tcProducts.Controls.Add(this.tabPage1);
            this.tcProducts.Controls.Add(this.tabPage2);
            this.tcProducts.Controls.Add(this.tabPage3);
            this.tcProducts.Controls.Add(this.tabPage4);
            this.tcProducts.Controls.Add(this.tabPage5);
            this.tcProducts.Location = new System.Drawing.Point(12, 180);
            this.tcProducts.Name = "tcProducts";
            this.tcProducts.SelectedIndex = 0;
            this.tcProducts.Size = new System.Drawing.Size(512, 130);
            this.tcProducts.TabIndex = 8;
            //
            // lblImgEdit
            //
            this.lblImgEdit.Enabled = false;
            this.lblImgEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblImgEdit.Location = new System.Drawing.Point(12, 12);
            this.lblImgEdit.Name = "lblImgEdit";
            this.lblImgEdit.Size = new System.Drawing.Size(150, 22);
            this.lblImgEdit.Text = "ImgEdit";
            this.lblImgEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblImgThumbnails
            //
            this.lblImgThumbnails.Enabled = false;
            this.lblImgThumbnails.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblImgThumbnails.Location = new System.Drawing.Point(12, 40);
            this.lblImgThumbnails.Name = "lblImgThumbnails";
            this.lblImgThumbnails.Size = new System.Drawing.Size(150, 22);
            this.lblImgThumbnails.Text = "ImgThumbnails";
            this.lblImgThumbnails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblImgScan
            //
            this.lblImgScan.Enabled = false;
            this.lblImgScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblImgScan.Location = new System.Drawing.Point(12, 68);
            this.lblImgScan.Name = "lblImgScan";
            this.lblImgScan.Size = new System.Drawing.Size(150, 22);
            this.lblImgScan.Text = "ImgScan";
            this.lblImgScan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblImgBardecoder
            //
            this.lblImgBardecoder.Enabled = false;
            this.lblImgBardecoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblImgBardecoder.Location = new System.Drawing.Point(252, 12);
            this.lblImgBardecoder.Name = "lblImgBardecoder";
            this.lblImgBardecoder.Size = new System.Drawing.Size(150, 22);
            this.lblImgBardecoder.Text = "ImgBarDecoder";
            this.lblImgBardecoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblImgAnnotations
            //
            this.lblImgAnnotations.Enabled = false;
            this.lblImgAnnotations.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblImgAnnotations.Location = new System.Drawing.Point(252, 40);
            this.lblImgAnnotations.Name = "lblImgAnnotations";
            this.lblImgAnnotations.Size = new System.Drawing.Size(150, 22);
            this.lblImgAnnotations.Text = "ImgAnnotations";
            this.lblImgAnnotations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblImgBarCoder
            //
            this.lblImgBarCoder.Enabled = false;
            this.lblImgBarCoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblImgBarCoder.Location = new System.Drawing.Point(252, 68);
            this.lblImgBarCoder.Name = "lblImgBarCoder";
            this.lblImgBarCoder.Size = new System.Drawing.Size(150, 22);
            this.lblImgBarCoder.Text = "ImgBarCoder";
            this.lblImgBarCoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tabPage1
            //
            this.tabPage1.Controls.Add(this.lblImgEdit);
            this.tabPage1.Controls.Add(this.lblImgThumbnails);
            this.tabPage1.Controls.Add(this.lblImgScan);
            this.tabPage1.Controls.Add(this.lblImgBardecoder);
            this.tabPage1.Controls.Add(this.lblImgAnnotations);
            this.tabPage1.Controls.Add(this.lblImgBarCoder);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(504, 104);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Win32";
            this.tabPage1.UseVisualStyleBackColor = true;
            //
            // lblSLImgEdit
            //
            this.lblSLImgEdit.Enabled = false;
            this.lblSLImgEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSLImgEdit.Location = new System.Drawing.Point(12, 12);
            this.lblSLImgEdit.Name = "lblSLImgEdit";
            this.lblSLImgEdit.Size = new System.Drawing.Size(150, 22);
            this.lblSLImgEdit.Text = "ImgEdit";
            this.lblSLImgEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblSLImgAnnotations
            //
            this.lblSLImgAnnotations.Enabled = false;
            this.lblSLImgAnnotations.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSLImgAnnotations.Location = new System.Drawing.Point(12, 40);
            this.lblSLImgAnnotations.Name = "lblSLImgAnnotations";
            this.lblSLImgAnnotations.Size = new System.Drawing.Size(150, 22);
            this.lblSLImgAnnotations.Text = "ImgAnnotations";
            this.lblSLImgAnnotations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblSLImgBarDecoder
            //
            this.lblSLImgBarDecoder.Enabled = false;
            this.lblSLImgBarDecoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSLImgBarDecoder.Location = new System.Drawing.Point(12, 68);
            this.lblSLImgBarDecoder.Name = "lblSLImgBarDecoder";
            this.lblSLImgBarDecoder.Size = new System.Drawing.Size(150, 22);
            this.lblSLImgBarDecoder.Text = "ImgBarDecoder";
            this.lblSLImgBarDecoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblSLImgThumbnails
            //
            this.lblSLImgThumbnails.Enabled = false;
            this.lblSLImgThumbnails.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSLImgThumbnails.Location = new System.Drawing.Point(252, 12);
            this.lblSLImgThumbnails.Name = "lblSLImgThumbnails";
            this.lblSLImgThumbnails.Size = new System.Drawing.Size(150, 22);
            this.lblSLImgThumbnails.Text = "ImgThumbnails";
            this.lblSLImgThumbnails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblSLImgBarCoder
            //
            this.lblSLImgBarCoder.Enabled = false;
            this.lblSLImgBarCoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSLImgBarCoder.Location = new System.Drawing.Point(252, 40);
            this.lblSLImgBarCoder.Name = "lblSLImgBarCoder";
            this.lblSLImgBarCoder.Size = new System.Drawing.Size(150, 22);
            this.lblSLImgBarCoder.Text = "ImgBarCoder";
            this.lblSLImgBarCoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tabPage2
            //
            this.tabPage2.Controls.Add(this.lblSLImgEdit);
            this.tabPage2.Controls.Add(this.lblSLImgAnnotations);
            this.tabPage2.Controls.Add(this.lblSLImgBarDecoder);
            this.tabPage2.Controls.Add(this.lblSLImgThumbnails);
            this.tabPage2.Controls.Add(this.lblSLImgBarCoder);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(504, 104);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Silverlight";
            this.tabPage2.UseVisualStyleBackColor = true;
            //
            // lblWPFImgEdit
            //
            this.lblWPFImgEdit.Enabled = false;
            this.lblWPFImgEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWPFImgEdit.Location = new System.Drawing.Point(12, 12);
            this.lblWPFImgEdit.Name = "lblWPFImgEdit";
            this.lblWPFImgEdit.Size = new System.Drawing.Size(150, 22);
            this.lblWPFImgEdit.Text = "ImgEdit";
            this.lblWPFImgEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWPFImgAnnotations
            //
            this.lblWPFImgAnnotations.Enabled = false;
            this.lblWPFImgAnnotations.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWPFImgAnnotations.Location = new System.Drawing.Point(12, 40);
            this.lblWPFImgAnnotations.Name = "lblWPFImgAnnotations";
            this.lblWPFImgAnnotations.Size = new System.Drawing.Size(150, 22);
            this.lblWPFImgAnnotations.Text = "ImgAnnotations";
            this.lblWPFImgAnnotations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWPFImgScan
            //
            this.lblWPFImgScan.Enabled = false;
            this.lblWPFImgScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWPFImgScan.Location = new System.Drawing.Point(12, 68);
            this.lblWPFImgScan.Name = "lblWPFImgScan";
            this.lblWPFImgScan.Size = new System.Drawing.Size(150, 22);
            this.lblWPFImgScan.Text = "ImgScan";
            this.lblWPFImgScan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWPFImgBarDecoder
            //
            this.lblWPFImgBarDecoder.Enabled = false;
            this.lblWPFImgBarDecoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWPFImgBarDecoder.Location = new System.Drawing.Point(252, 12);
            this.lblWPFImgBarDecoder.Name = "lblWPFImgBarDecoder";
            this.lblWPFImgBarDecoder.Size = new System.Drawing.Size(150, 22);
            this.lblWPFImgBarDecoder.Text = "ImgBarDecoder";
            this.lblWPFImgBarDecoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWPFImgThumbnails
            //
            this.lblWPFImgThumbnails.Enabled = false;
            this.lblWPFImgThumbnails.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWPFImgThumbnails.Location = new System.Drawing.Point(252, 40);
            this.lblWPFImgThumbnails.Name = "lblWPFImgThumbnails";
            this.lblWPFImgThumbnails.Size = new System.Drawing.Size(150, 22);
            this.lblWPFImgThumbnails.Text = "ImgThumbnails";
            this.lblWPFImgThumbnails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWPFImgBarCoder
            //
            this.lblWPFImgBarCoder.Enabled = false;
            this.lblWPFImgBarCoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWPFImgBarCoder.Location = new System.Drawing.Point(252, 68);
            this.lblWPFImgBarCoder.Name = "lblWPFImgBarCoder";
            this.lblWPFImgBarCoder.Size = new System.Drawing.Size(150, 22);
            this.lblWPFImgBarCoder.Text = "ImgBarCoder";
            this.lblWPFImgBarCoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tabPage3
            //
            this.tabPage3.Controls.Add(this.lblWPFImgEdit);
            this.tabPage3.Controls.Add(this.lblWPFImgAnnotations);
            this.tabPage3.Controls.Add(this.lblWPFImgScan);
            this.tabPage3.Controls.Add(this.lblWPFImgBarDecoder);
            this.tabPage3.Controls.Add(this.lblWPFImgThumbnails);
            this.tabPage3.Controls.Add(this.lblWPFImgBarCoder);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(504, 104);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "WPF";
            this.tabPage3.UseVisualStyleBackColor = true;
            //
            // lblWebImgEdit
            //
            this.lblWebImgEdit.Enabled = false;
            this.lblWebImgEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWebImgEdit.Location = new System.Drawing.Point(12, 12);
            this.lblWebImgEdit.Name = "lblWebImgEdit";
            this.lblWebImgEdit.Size = new System.Drawing.Size(150, 22);
            this.lblWebImgEdit.Text = "ImgEdit";
            this.lblWebImgEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWebImgAnnotations
            //
            this.lblWebImgAnnotations.Enabled = false;
            this.lblWebImgAnnotations.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWebImgAnnotations.Location = new System.Drawing.Point(12, 40);
            this.lblWebImgAnnotations.Name = "lblWebImgAnnotations";
            this.lblWebImgAnnotations.Size = new System.Drawing.Size(150, 22);
            this.lblWebImgAnnotations.Text = "ImgAnnotations";
            this.lblWebImgAnnotations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWebImgScan
            //
            this.lblWebImgScan.Enabled = false;
            this.lblWebImgScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWebImgScan.Location = new System.Drawing.Point(12, 68);
            this.lblWebImgScan.Name = "lblWebImgScan";
            this.lblWebImgScan.Size = new System.Drawing.Size(150, 22);
            this.lblWebImgScan.Text = "ImgScan";
            this.lblWebImgScan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWebImgBarDecoder
            //
            this.lblWebImgBarDecoder.Enabled = false;
            this.lblWebImgBarDecoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWebImgBarDecoder.Location = new System.Drawing.Point(252, 12);
            this.lblWebImgBarDecoder.Name = "lblWebImgBarDecoder";
            this.lblWebImgBarDecoder.Size = new System.Drawing.Size(150, 22);
            this.lblWebImgBarDecoder.Text = "ImgBarDecoder";
            this.lblWebImgBarDecoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWebImgThumbnails
            //
            this.lblWebImgThumbnails.Enabled = false;
            this.lblWebImgThumbnails.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWebImgThumbnails.Location = new System.Drawing.Point(252, 40);
            this.lblWebImgThumbnails.Name = "lblWebImgThumbnails";
            this.lblWebImgThumbnails.Size = new System.Drawing.Size(150, 22);
            this.lblWebImgThumbnails.Text = "ImgThumbnails";
            this.lblWebImgThumbnails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWebImgBarCoder
            //
            this.lblWebImgBarCoder.Enabled = false;
            this.lblWebImgBarCoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWebImgBarCoder.Location = new System.Drawing.Point(252, 68);
            this.lblWebImgBarCoder.Name = "lblWebImgBarCoder";
            this.lblWebImgBarCoder.Size = new System.Drawing.Size(150, 22);
            this.lblWebImgBarCoder.Text = "ImgBarCoder";
            this.lblWebImgBarCoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tabPage4
            //
            this.tabPage4.Controls.Add(this.lblWebImgEdit);
            this.tabPage4.Controls.Add(this.lblWebImgAnnotations);
            this.tabPage4.Controls.Add(this.lblWebImgScan);
            this.tabPage4.Controls.Add(this.lblWebImgBarDecoder);
            this.tabPage4.Controls.Add(this.lblWebImgThumbnails);
            this.tabPage4.Controls.Add(this.lblWebImgBarCoder);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(504, 104);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Web";
            this.tabPage4.UseVisualStyleBackColor = true;
            //
            // lblBlazorImgEdit
            //
            this.lblBlazorImgEdit.Enabled = false;
            this.lblBlazorImgEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBlazorImgEdit.Location = new System.Drawing.Point(12, 12);
            this.lblBlazorImgEdit.Name = "lblBlazorImgEdit";
            this.lblBlazorImgEdit.Size = new System.Drawing.Size(150, 22);
            this.lblBlazorImgEdit.Text = "ImgEdit";
            this.lblBlazorImgEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblBlazorImgAnnotations
            //
            this.lblBlazorImgAnnotations.Enabled = false;
            this.lblBlazorImgAnnotations.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBlazorImgAnnotations.Location = new System.Drawing.Point(12, 40);
            this.lblBlazorImgAnnotations.Name = "lblBlazorImgAnnotations";
            this.lblBlazorImgAnnotations.Size = new System.Drawing.Size(150, 22);
            this.lblBlazorImgAnnotations.Text = "ImgAnnotations";
            this.lblBlazorImgAnnotations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblBlazorImgScan
            //
            this.lblBlazorImgScan.Enabled = false;
            this.lblBlazorImgScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBlazorImgScan.Location = new System.Drawing.Point(12, 68);
            this.lblBlazorImgScan.Name = "lblBlazorImgScan";
            this.lblBlazorImgScan.Size = new System.Drawing.Size(150, 22);
            this.lblBlazorImgScan.Text = "ImgScan";
            this.lblBlazorImgScan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblBlazorImgBarDecoder
            //
            this.lblBlazorImgBarDecoder.Enabled = false;
            this.lblBlazorImgBarDecoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBlazorImgBarDecoder.Location = new System.Drawing.Point(252, 12);
            this.lblBlazorImgBarDecoder.Name = "lblBlazorImgBarDecoder";
            this.lblBlazorImgBarDecoder.Size = new System.Drawing.Size(150, 22);
            this.lblBlazorImgBarDecoder.Text = "ImgBarDecoder";
            this.lblBlazorImgBarDecoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblBlazorImgThumbnails
            //
            this.lblBlazorImgThumbnails.Enabled = false;
            this.lblBlazorImgThumbnails.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBlazorImgThumbnails.Location = new System.Drawing.Point(252, 40);
            this.lblBlazorImgThumbnails.Name = "lblBlazorImgThumbnails";
            this.lblBlazorImgThumbnails.Size = new System.Drawing.Size(150, 22);
            this.lblBlazorImgThumbnails.Text = "ImgThumbnails";
            this.lblBlazorImgThumbnails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblBlazorImgBarCoder
            //
            this.lblBlazorImgBarCoder.Enabled = false;
            this.lblBlazorImgBarCoder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBlazorImgBarCoder.Location = new System.Drawing.Point(252, 68);
            this.lblBlazorImgBarCoder.Name = "lblBlazorImgBarCoder";
            this.lblBlazorImgBarCoder.Size = new System.Drawing.Size(150, 22);
            this.lblBlazorImgBarCoder.Text = "ImgBarCoder";
            this.lblBlazorImgBarCoder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tabPage5
            //
            this.tabPage5.Controls.Add(this.lblBlazorImgEdit);
            this.tabPage5.Controls.Add(this.lblBlazorImgAnnotations);
            this.tabPage5.Controls.Add(this.lblBlazorImgScan);
            this.tabPage5.Controls.Add(this.lblBlazorImgBarDecoder);
            this.tabPage5.Controls.Add(this.lblBlazorImgThumbnails);
            this.tabPage5.Controls.Add(this.lblBlazorImgBarCoder);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(504, 104);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Blazor";
            this.tabPage5.UseVisualStyleBackColor = true;
            //
            // panel1
            //
            this.panel1.Controls.Add(this.pbServerStatus);
            this.panel1.Controls.Add(this.lblServerStatus);
            this.panel1.Controls.Add(this.pbServerRegistration);
            this.panel1.Controls.Add(this.btnStartService);
            this.panel1.Controls.Add(this.btnActivate);
            this.panel1.Controls.Add(this.btnDeactivate);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 322);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(536, 70);
            //
            // pbServerStatus
            //
            this.pbServerStatus.Location = new System.Drawing.Point(12, 10);
            this.pbServerStatus.Name = "pbServerStatus";
            this.pbServerStatus.Size = new System.Drawing.Size(16, 16);
            this.pbServerStatus.TabStop = false;
            this.ttStatus.SetToolTip(this.pbServerStatus, "License service");
            //
            // lblServerStatus
            //
            this.lblServerStatus.AutoSize = true;
            this.lblServerStatus.Location = new System.Drawing.Point(34, 11);
            this.lblServerStatus.Name = "lblServerStatus";
            this.lblServerStatus.Text = "The license service is stopped.";
            //
            // pbServerRegistration
            //
            this.pbServerRegistration.Location = new System.Drawing.Point(12, 38);
            this.pbServerRegistration.Name = "pbServerRegistration";
            this.pbServerRegistration.Size = new System.Drawing.Size(16, 16);
            this.pbServerRegistration.TabStop = false;
            this.ttStatus.SetToolTip(this.pbServerRegistration, "License of the license service");
            //
            // btnStartService
            //
            this.btnStartService.Location = new System.Drawing.Point(116, 36);
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Size = new System.Drawing.Size(96, 24);
            this.btnStartService.TabIndex = 9;
            this.btnStartService.Text = "Start service";
            this.btnStartService.UseVisualStyleBackColor = true;
            this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
            //
            // btnActivate
            //
            this.btnActivate.Location = new System.Drawing.Point(218, 36);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(96, 24);
            this.btnActivate.TabIndex = 10;
            this.btnActivate.Text = "Activate";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            //
            // btnDeactivate
            //
            this.btnDeactivate.Location = new System.Drawing.Point(320, 36);
            this.btnDeactivate.Name = "btnDeactivate";
            this.btnDeactivate.Size = new System.Drawing.Size(96, 24);
            this.btnDeactivate.TabIndex = 11;
            this.btnDeactivate.Text = "Deactivate";
            this.btnDeactivate.UseVisualStyleBackColor = true;
            this.btnDeactivate.Enabled = false;
            this.btnDeactivate.Click += new System.EventHandler(this.btnDeactivate_Click);
            //
            // btnClose
            //
            this.btnClose.Location = new System.Drawing.Point(422, 36);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 24);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // frmLicenseManager
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(536, 392);
            this.Controls.Add(this.tcProducts);
            this.Controls.Add(this.rbJavascript);
            this.Controls.Add(this.rbASPMVC);
            this.Controls.Add(this.rbASPForms);
            this.Controls.Add(this.rbWPF);
            this.Controls.Add(this.rbWin32);
            this.Controls.Add(this.lbAttachedLicense);
            this.Controls.Add(this.lbLoadLicense);
            this.Controls.Add(this.lblCodeInfo);
            this.Controls.Add(this.txtRegCode);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.lblUnregistered);
            this.Controls.Add(this.lblRegistered);
            this.Controls.Add(this.pbUnregistered);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmLicenseManager";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CyraNia License Manager";
            this.FormClosing += new FormClosingEventHandler(this.frmLicenseManager_FormClosing);
            ((ISupportInitialize)(this.pbUnregistered)).EndInit();
            ((ISupportInitialize)(this.pbServerStatus)).EndInit();
            ((ISupportInitialize)(this.pbServerRegistration)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tcProducts.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
