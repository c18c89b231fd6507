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
        protected override void Dispose(bool disposing) { }
        private void InitializeComponent() { }
    }
}
