/*
 * A window that hands its own controls to a Core object, which fills them and does the licence
 * work; the window itself only reads its flags and forwards clicks. The constructor reads
 * -deployment and -debug from the arguments, gives Core the labels, buttons and tab control, and
 * only then loads either the deployment or the local licence manager. Each button and link handler
 * calls one Core method. Starting the service runs on a background thread; its failures go to a
 * log file beside the executable and, in debug mode, to a message box.
 */
using CyraNia.LicenseCore;
using System;
using System.Threading;
using System.Windows.Forms;

namespace CyraNia.LicenseManager
{
    public partial class frmLicenseManager : Form
    {
        /// <summary>
        /// Holds the thread most recently started by the start-service button.
        /// </summary>
        private Thread m_ServiceThread;
        private bool m_IsDeployment;
        private bool m_IsInDebugMode;
        /// <summary>
        /// Folder of the executable, taken once in the constructor: the error log is written there.
        /// </summary>
        private string m_ApplicationPath;
        private Core m_Core;
        public frmLicenseManager(string[] args)
        {
            InitializeComponent();
            // Copies the label's visibility to the not-registered picture each time it changes, so
            // whatever shows or hides the label moves the picture with it.
            lblUnregistered.VisibleChanged += delegate { pbUnregistered.Visible = lblUnregistered.Visible; };

            // -deployment: started on a deployment, with the licence service; -debug: errors shown.
            m_IsDeployment = Array.IndexOf(args, "-deployment") >= 0;
            m_IsInDebugMode = Array.IndexOf(args, "-debug") >= 0;
            m_ApplicationPath = Application.StartupPath;
            // Set on the Core type, not an instance, and before the instance below is created.
            Core.IsInDebugMode = m_IsInDebugMode;

            m_Core = new Core(this);
            m_Core.MainForm = this;
            m_Core.IsDeployment = m_IsDeployment;
            // A deployment start also sets the Silverlight manager flag: both always take the same
            // value.
            m_Core.IsSilverlightManager = m_IsDeployment;
            // Core gets the window's own controls and updates them itself; all of them are
            // assigned before the load call below, which comes last.
            m_Core.pbServerStatus = pbServerStatus;
            m_Core.lblServerStatus = lblServerStatus;
            m_Core.pbServerRegistration = pbServerRegistration;
            m_Core.lblImgEdit = lblImgEdit;
            m_Core.lblImgThumbnails = lblImgThumbnails;
            m_Core.lblImgScan = lblImgScan;
            m_Core.lblImgBardecoder = lblImgBardecoder;
            m_Core.lblImgAnnotations = lblImgAnnotations;
            m_Core.lblImgBarCoder = lblImgBarCoder;
            m_Core.lblSLImgEdit = lblSLImgEdit;
            m_Core.lblSLImgAnnotations = lblSLImgAnnotations;
            m_Core.lblSLImgBarDecoder = lblSLImgBarDecoder;
            m_Core.lblSLImgThumbnails = lblSLImgThumbnails;
            m_Core.lblSLImgBarCoder = lblSLImgBarCoder;
            m_Core.lblWPFImgEdit = lblWPFImgEdit;
            m_Core.lblWPFImgAnnotations = lblWPFImgAnnotations;
            m_Core.lblWPFImgScan = lblWPFImgScan;
            m_Core.lblWPFImgBarDecoder = lblWPFImgBarDecoder;
            m_Core.lblWPFImgThumbnails = lblWPFImgThumbnails;
            m_Core.lblWPFImgBarCoder = lblWPFImgBarCoder;
            m_Core.lblWebImgEdit = lblWebImgEdit;
            m_Core.lblWebImgAnnotations = lblWebImgAnnotations;
            m_Core.lblWebImgScan = lblWebImgScan;
            m_Core.lblWebImgBarDecoder = lblWebImgBarDecoder;
            m_Core.lblWebImgThumbnails = lblWebImgThumbnails;
            m_Core.lblWebImgBarCoder = lblWebImgBarCoder;
            m_Core.lblBlazorImgEdit = lblBlazorImgEdit;
            m_Core.lblBlazorImgAnnotations = lblBlazorImgAnnotations;
            m_Core.lblBlazorImgScan = lblBlazorImgScan;
            m_Core.lblBlazorImgBarDecoder = lblBlazorImgBarDecoder;
            m_Core.lblBlazorImgThumbnails = lblBlazorImgThumbnails;
            m_Core.lblBlazorImgBarCoder = lblBlazorImgBarCoder;
            m_Core.lblRegistered = lblRegistered;
            m_Core.lblUnregistered = lblUnregistered;
            m_Core.lblCodeInfo = lblCodeInfo;
            m_Core.lbAttachedLicense = lbAttachedLicense;
            m_Core.lbLoadLicense = lbLoadLicense;
            m_Core.txtRegCode = txtRegCode;
            m_Core.btnStartService = btnStartService;
            m_Core.btnActivate = btnActivate;
            m_Core.btnDeactivate = btnDeactivate;
            m_Core.tcProducts = tcProducts;

            // Chooses the load path by the -deployment flag; it runs inside the constructor,
            // before the window is shown.
            if (m_IsDeployment)
                m_Core.LoadLicenseManager();
            else
                m_Core.LoadLocalLicenseManager();
        }
        private void btnActivate_Click(object sender, EventArgs e)
        {
            m_Core.Activate();
        }
        private void btnDeactivate_Click(object sender, EventArgs e)
        {
            m_Core.Deactivate();
        }
        /// <summary>
        /// WIN32 is the fallback when none of the other four is checked, matching the Win32 button
        /// that starts checked.
        /// </summary>
        private void lbAttachedLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The licence of the platform chosen beside the link.
            if (rbWPF.Checked)
                m_Core.AttachedLicense(Core.LicenseType.WPF);
            else if (rbASPForms.Checked)
                m_Core.AttachedLicense(Core.LicenseType.ASP_FORMS);
            else if (rbASPMVC.Checked)
                m_Core.AttachedLicense(Core.LicenseType.ASP_MVC);
            else if (rbJavascript.Checked)
                m_Core.AttachedLicense(Core.LicenseType.JavaScript);
            else
                m_Core.AttachedLicense(Core.LicenseType.WIN32);
        }
        private void lbLoadLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_Core.LoadLicense();
        }
        private void btnStartService_Click(object sender, EventArgs e)
        {
            // Starting a service waits for it: off the window's thread.
            btnStartService.Enabled = false;
            // On success the button stays disabled; only an exception turns it back on.
            m_ServiceThread = new Thread(delegate ()
            {
                try
                {
                    m_Core.StartService();
                }
                catch (Exception ex)
                {
                    FlushErrorLog(ex.Message, ex.StackTrace);
                    // The button belongs to the window's thread, so the change goes back through
                    // BeginInvoke instead of being made from this worker.
                    BeginInvoke(new MethodInvoker(delegate { btnStartService.Enabled = true; }));
                }
            });
            // A background thread, so a start still waiting does not keep the process alive after
            // the window closes.
            m_ServiceThread.IsBackground = true;
            m_ServiceThread.Start();
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void frmLicenseManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Each way of closing reaches Core's cleanup here: the Close button, Esc through the
            // cancel button, or the title bar.
            m_Core.CloseLicenseManager();
        }
        private void FlushErrorLog(string ExceptionValue, string StackTraceValue)
        {
            try
            {
                // One entry per error: a sortable local timestamp in the "s" format
                // (yyyy-MM-ddTHH:mm:ss), the message, then the stack trace, each ending in a
                // newline.
                System.IO.File.AppendAllText(System.IO.Path.Combine(m_ApplicationPath, "CyraNia.LicenseManager.log"),
                    DateTime.Now.ToString("s") + " " + ExceptionValue + System.Environment.NewLine + StackTraceValue + System.Environment.NewLine);
            }
            catch
            {
                // The log is not writable: nothing more to do.
            }
            // Shown whether or not the log write above succeeded.
            if (m_IsInDebugMode)
                MessageBox.Show(ExceptionValue + System.Environment.NewLine + StackTraceValue, "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
