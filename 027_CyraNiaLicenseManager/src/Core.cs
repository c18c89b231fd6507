/*
 * Drives a Windows Forms licence manager window. It reads this machine's licence or a chosen
 * licence file through ApplicationSecurity, shows the licence's details, which products it lists
 * and which ones the licence server grants, and starts activation and deactivation. The host form
 * hands in its controls through the public properties, then calls LoadLocalLicenseManager, or
 * LoadLicenseManager, which also starts a two-second timer that polls the Windows licence service.
 * While that service runs, a Client signs in to it on the local machine and the licence values it
 * sends fill the Silverlight tab. Timer and client callbacks arrive off the UI thread and are
 * marshalled to MainForm with BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyraNia.Utilities;
using System.Threading;
using System.ServiceProcess;
using CyraNia.LicenseConnection;
using CyraNia.Environment;
using Microsoft.Web.Administration;
using System.Reflection;

namespace CyraNia.LicenseManager
{
    /// <summary>
    /// Can be constructed only from an assembly whose public key token matches this one. The
    /// licence client, the polling timer and its busy flag are static, so every Core instance in
    /// the process shares them.
    /// </summary>
    public class Core
    {
        #region Private Declarations

        /// <summary>
        /// The one connection to the licence service. StartServerCommunication replaces it and
        /// CloseLicenseClient releases it and sets it back to null.
        /// </summary>
        private static Client m_LicenseClient = null;
        /// <summary>
        /// Parsed details (company, e-mail, expiry date, listed products) of the licence that
        /// LoadLicense last read. Its LicensePresent flag says whether those details apply.
        /// </summary>
        private ClientSecurity m_ClientSecurity = null;
        /// <summary>
        /// Polling timer created by LoadLicenseManager and disposed by CloseLicenseManager; null
        /// whenever no polling is active.
        /// </summary>
        private static System.Threading.Timer m_CheckServiceTimer = null;
        /// <summary>
        /// Status pictures, in pairs: a registered picture and a not-registered picture for
        /// products, for the server and for the service. The constructor loads each one as its own
        /// Bitmap instance.
        /// </summary>
        private Bitmap m_ComponentsRegistered;
        private Bitmap m_ComponentsNotRegistered;
        private Bitmap m_ServerNotRegistered;
        private Bitmap m_ServerRegistered;
        private Bitmap m_ServiceStopped;
        private Bitmap m_ServiceRunning;

        /// <summary>
        /// Last service state that CheckServiceStatus pushed to the window. It starts false, so the
        /// first tick changes nothing on screen unless the service is already running, which is why
        /// LoadLicenseManager presets the stopped look.
        /// </summary>
        private bool m_IsServiceRunning = false;
        /// <summary>
        /// True while a timer check is running. A tick that arrives during a slow check returns at
        /// once instead of overlapping it.
        /// </summary>
        private static bool m_TimerWorking = false;
        /// <summary>
        /// Licence object for the current local licence. Every LoadLicense call rebuilds it, and it
        /// supplies the registration code, the granted products and the activation calls.
        /// </summary>
        private ApplicationSecurity m_ApplicationSecurity = null;
        /// <summary>
        /// Startup folder of the executable. It holds the error log and is where the licence file
        /// dialog opens.
        /// </summary>
        private static string m_ApplicationPath = System.Windows.Forms.Application.StartupPath + "";
        /// <summary>
        /// Set once ReadLicense has run. A later LoadLocalLicenseManager therefore skips re-reading
        /// the machine's licence and keeps any licence loaded from a file.
        /// </summary>
        private bool m_IsLocalLicenseRead = false;
        /// <summary>
        /// The licence service, and the local licence server it runs.
        /// </summary>
        private const string m_ServiceName = "ILThemeServices";
        /// <summary>
        /// The licence service is reached on the local machine, at this address and ServerPort.
        /// </summary>
        private const string m_ServerAddress = "127.0.0.1";

        #endregion

        #region Public Declarations

        /// <summary>
        /// Static, so it applies to every instance. When true, FlushErrorLog also shows each error
        /// in a message box.
        /// </summary>
        public static bool IsInDebugMode = false;
        	
        #endregion

        #region Contructors

        /// <summary>
        /// NoInlining keeps this constructor in its own frame, so GetCallingAssembly reports the
        /// assembly that actually called it. A caller with a different token gets an exception
        /// before any field is set. Request is handed on to ClientSecurity as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Core(object Request)
        {
            // The Core serves the licence manager's own assembly only.
            if (!IsAllowed(System.Reflection.Assembly.GetCallingAssembly()))
                throw new Exception("Unauthorized object request attempt !");

            m_ClientSecurity = new ClientSecurity(Request);

            m_ComponentsRegistered = LoadBitmap("Registered");
            m_ServerRegistered = LoadBitmap("Registered");
            m_ServiceRunning = LoadBitmap("Registered");
            m_ComponentsNotRegistered = LoadBitmap("NotRegistered");
            m_ServerNotRegistered = LoadBitmap("NotRegistered");
            m_ServiceStopped = LoadBitmap("NotRegistered");
        }

        #endregion
        
        #region Private Functions

        /// <summary>
        /// Compares the 31-character section of both full assembly names: "PublicKeyToken=" (15
        /// characters) plus the 16 hex digits of the token. An unsigned name ends in
        /// "PublicKeyToken=null", which is only 19 characters, so Substring throws and the catch
        /// returns false. A name without the section gives index -1, which throws as well.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Boolean IsAllowed(System.Reflection.Assembly CallingAssembly)
        {
            try
            {
                // Signature sections of this assembly and of the caller's.
                string lcPublicKey = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                string lcCallerPublicKey = CallingAssembly.FullName;
                string Own = lcPublicKey.Substring(lcPublicKey.LastIndexOf("PublicKeyToken="), 31);
                string Caller = lcCallerPublicKey.Substring(lcCallerPublicKey.LastIndexOf("PublicKeyToken="), 31);
                return Own.Equals(Caller);
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Owner window. It is the BeginInvoke target for timer and client callbacks, the owner of
        /// the file dialog, and it is passed to ApplicationSecurity and ClientSecurity. Set it
        /// before LoadLocalLicenseManager.
        /// </summary>
        public System.Windows.Forms.Form MainForm
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Port of the licence service, 4520 unless set. It is read only when
        /// StartServerCommunication creates a client, so a change takes effect at the next sign-in.
        /// </summary>
        public int ServerPort
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        } = 4520;

        /// <summary>
        /// Shows whether the service is running or stopped. Like lblServerStatus, btnStartService
        /// and pbServerRegistration, it is hidden unless IsSilverlightManager is set.
        /// </summary>
        public System.Windows.Forms.PictureBox pbServerStatus
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Shows service state, connection state, sign-in failure and the texts the service sends.
        /// Whichever event arrives last sets the text.
        /// </summary>
        public System.Windows.Forms.Label lblServerStatus
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Product labels of tab 0. ShowProducts matches each label's Text against product names,
        /// so the text must equal the product name exactly.
        /// </summary>
        public System.Windows.Forms.Label lblImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblImgScan
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblImgBardecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Labels of tab 1, the tab filled from the licence service's values. It has five labels
        /// and no scan label.
        /// </summary>
        public System.Windows.Forms.Label lblSLImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblSLImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblSLImgBarDecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblSLImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblSLImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Product labels of tab 2.
        /// </summary>
        public System.Windows.Forms.Label lblWPFImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWPFImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWPFImgScan
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWPFImgBarDecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWPFImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWPFImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Product labels of tab 3, which AttachedLicense selects for both ASP.NET licence types.
        /// </summary>
        public System.Windows.Forms.Label lblWebImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWebImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWebImgScan
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWebImgBarDecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWebImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblWebImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Product labels of tab 4. ProductLabels returns this group for any index other than 0 to
        /// 3.
        /// </summary>
        public System.Windows.Forms.Label lblBlazorImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblBlazorImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblBlazorImgScan
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblBlazorImgBarDecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblBlazorImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblBlazorImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Exactly one of lblRegistered and lblUnregistered is visible after ShowLicense, depending
        /// on whether the licence server granted the licence.
        /// </summary>
        public System.Windows.Forms.Label lblRegistered
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Label lblUnregistered
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Shows the licence summary, the "Activating..." and "Deactivating..." progress texts, and
        /// the licence server's answers.
        /// </summary>
        public System.Windows.Forms.Label lblCodeInfo
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.LinkLabel lbAttachedLicense
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.LinkLabel lbLoadLicense
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Filled with the machine's registration code by LoadLicense. StartServerCommunication
        /// also uses it as the sign-in code for the licence service.
        /// </summary>
        public System.Windows.Forms.TextBox txtRegCode
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Button btnStartService
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        public System.Windows.Forms.Button btnActivate
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Enabled only while the licence server has granted the loaded licence.
        /// </summary>
        public System.Windows.Forms.Button btnDeactivate
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Its SelectedIndex chooses which tab ShowLicense fills with the local licence's products.
        /// </summary>
        public System.Windows.Forms.TabControl tcProducts
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Shows whether the licence service's own licence grants at least one product.
        /// </summary>
        public System.Windows.Forms.PictureBox pbServerRegistration
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// When true, a successful activation or deactivation also restarts the licence service and
        /// recycles the IIS application pools.
        /// </summary>
        public Boolean IsDeployment
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Decides in LoadLocalLicenseManager whether the licence service controls are visible.
        /// </summary>
        public Boolean IsSilverlightManager
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Text of the licence that ApplicationSecurity read, or null when its StartStatus is
        /// false.
        /// </summary>
        public String CurrentLicense
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Errors reported by ApplicationSecurity go to the log file, and also to a message box in
        /// debug mode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_ApplicationSecurity_ErrorOccurred(String ExceptionRaised, String ExceptionStackTrace)
        {
            FlushErrorLog(ExceptionRaised, ExceptionStackTrace);
        }

        /// <summary>
        /// On success the licence is re-read before any restart, so the window already shows it
        /// while the service and pools restart. The server's message is set last because
        /// ReadLicense writes its own summary to lblCodeInfo; the message overwrites that summary.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_ApplicationSecurity_ActivationCompleted(object sender, Boolean Status, String Message)
        {
            if (Status)
            {
                // The granted licence is this machine's licence file now: show it, and have the
                // licence service and the web applications read it again.
                ReadLicense();
                if (IsDeployment)
                {
                    RestartServer();
                    RestartAppPool();
                }
            }
            else
            {
                // Activation failed and the licence object is unchanged, so only the registered
                // marks and product images are refreshed.
                ShowLicense();
            }
            // The licence server's answer.
            lblCodeInfo.Text = Message;
        }

        /// <summary>
        /// Same order as activation. On failure, only the message changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_ApplicationSecurity_DeactivationCompleted(object sender, Boolean Status, String Message)
        {
            if (Status)
            {
                // The licence is released: this machine has none now.
                ReadLicense();
                if (IsDeployment)
                {
                    RestartServer();
                    RestartAppPool();
                }
            }
            // Set after ReadLicense, which writes its own summary to the same label, so the
            // server's answer is what stays visible.
            lblCodeInfo.Text = Message;
        }

        /// <summary>
        /// Runs as the timer callback on a thread-pool thread, and is also called directly by
        /// StartService. It queues a UI update only when the state differs from m_IsServiceRunning.
        /// For example, stopped to running sets the running picture, disables the start button and
        /// signs in once; running to stopped clears the Silverlight tab.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckServiceStatus(Object state)
        {
            // One check at a time, and only while the window stands.
            if (m_TimerWorking || MainForm == null || !MainForm.IsHandleCreated)
                return;
            m_TimerWorking = true;
            try
            {
                bool running;
                try
                {
                    using (ServiceController service = new ServiceController(m_ServiceName))
                        running = service.Status == ServiceControllerStatus.Running;
                }
                catch (InvalidOperationException)
                {
                    // The licence service is not installed.
                    running = false;
                }
                if (running != m_IsServiceRunning)
                {
                    m_IsServiceRunning = running;
                    // The delegate captures the local running value, so it applies the state read
                    // on this tick even if a later tick changes the field before the delegate
                    // runs.
                    MainForm.BeginInvoke(new MethodInvoker(delegate
                    {
                        pbServerStatus.Image = running ? m_ServiceRunning : m_ServiceStopped;
                        lblServerStatus.Text = running ? "The license service is running." : "The license service is stopped.";
                        btnStartService.Enabled = !running;
                        if (running)
                            StartServerCommunication();
                        else
                            ClearLicenseValues();
                    }));
                }
            }
            catch (InvalidOperationException)
            {
                // The window has closed meanwhile.
            }
            finally
            {
                m_TimerWorking = false;
            }
        }

        /// <summary>
        /// Runs on the UI thread, queued by CheckServiceStatus. It reads txtRegCode, so ReadLicense
        /// must already have filled it; LoadLicenseManager ensures this by reading the licence
        /// before starting the timer. Any existing client is detached and signed out first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartServerCommunication()
        {
            // Signs in to the local licence server (the licence service) as staff, with this
            // machine's registration code.
            if (m_LicenseClient != null)
                CloseLicenseClient();
            m_LicenseClient = new Client(m_ServerAddress, ServerPort, txtRegCode.Text, Client.UserType.Staff);
            m_LicenseClient.SignedIn += new EventHandler<EventArgs>(m_LicenseClient_SignedIn);
            m_LicenseClient.SignInFailed += new EventHandler<ClientEventArgs>(m_LicenseClient_SignInFailed);
            m_LicenseClient.UserJoined += new EventHandler<MessageEventArgs>(m_LicenseClient_UserJoined);
            m_LicenseClient.MessageReceived += new EventHandler<MessageEventArgs>(m_LicenseClient_MessageReceived);
            // The outcome arrives asynchronously through SignedIn or SignInFailed.
            m_LicenseClient.SignIn();
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_SignedIn(object sender, EventArgs e)
        {
            // The licence service sends its licence values next (UserJoined).
            OnMainForm(delegate { lblServerStatus.Text = "Connected to the license service."; });
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_SystemEvent(object sender, ClientEventArgs e)
        {
            // The connection has ended: the licence service's values no longer stand.
            OnMainForm(ClearLicenseValues);
        }

        /// <summary>
        /// The message carries the service's licence. It is turned into a SecurityMessage and shown
        /// on the UI thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_UserJoined(object sender, MessageEventArgs e)
        {
            OnMainForm(delegate { DisplayLicenseValues(new SecurityMessage(e.Message)); });
        }

        /// <summary>
        /// Builds a fresh ClientSecurity for each message, so values from an earlier message never
        /// carry over. With no licence present, the grant list stays empty: the server picture
        /// shows not registered, and every tab 1 label is disabled with the not-registered mark.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DisplayLicenseValues(SecurityMessage message)
        {
            // The licence the licence service holds for the Silverlight applications: its
            // products on the Silverlight tab.
            ClientSecurity service = new ClientSecurity(MainForm);
            if (message.DigitalLicense != null)
                service.GetInformation(message.DigitalLicense);
            string[] granted = new string[0];
            if (service.LicensePresent)
            {
                // Only the licence server's answer grants the licence's products.
                ApplicationSecurity security = new ApplicationSecurity(MainForm, message.DigitalLicense);
                security.VerifyLicense();
                granted = security.Products;
            }
            // Shows registered as soon as one product is granted. A licence that lists products
            // but has none granted still shows not registered.
            pbServerRegistration.Image = granted.Length > 0 ? m_ServerRegistered : m_ServerNotRegistered;
            ShowProducts(1, service.LicensePresent ? service.Products : null, new System.Collections.Generic.List<string>(granted));
        }

        /// <summary>
        /// Joins the message's Data items with spaces; for example, items "Licence" and "updated"
        /// become "Licence updated".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_MessageReceived(object sender, MessageEventArgs e)
        {
            // A text of the licence service.
            OnMainForm(delegate { lblServerStatus.Text = string.Join(" ", e.Message.Data); });
        }

        /// <summary>
        /// Raised on the client's thread, so the error display is queued to the UI thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_SignInFailed(object sender, ClientEventArgs e)
        {
            OnMainForm(ManagerError);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ManagerError()
        {
            // The licence service refused the sign-in or cannot be reached.
            lblServerStatus.Text = "The license service refused the connection.";
            ClearLicenseValues();
        }

        /// <summary>
        /// Must run on the UI thread. It disables every tab 1 label and gives each the
        /// not-registered mark.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClearLicenseValues()
        {
            // No licence values from the licence service.
            pbServerRegistration.Image = m_ServerNotRegistered;
            ShowProducts(1, null, null);
        }

        /// <summary>
        /// Call when the window closes. It stops further timer ticks and signs out of the licence
        /// service. Each step checks for null first, so a second call does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CloseLicenseManager()
        {
            if (m_CheckServiceTimer != null)
            {
                m_CheckServiceTimer.Dispose();
                m_CheckServiceTimer = null;
            }
            if (m_LicenseClient != null)
                CloseLicenseClient();
        }

        /// <summary>
        /// Appends the time in the sortable "s" format, a space and the message, then the stack
        /// trace on the next line. A write failure is ignored, and the debug message box is still
        /// shown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
        private void FlushErrorLog(String ExceptionValue, String StackTraceValue)
        {
            try
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(m_ApplicationPath, "CyraNia.LicenseManager.log"),
                    DateTime.Now.ToString("s") + " " + ExceptionValue + System.Environment.NewLine + StackTraceValue + System.Environment.NewLine);
            }
            catch
            {
                // The log is not writable: nothing more to do.
            }
            if (IsInDebugMode)
                MessageBox.Show(ExceptionValue + System.Environment.NewLine + StackTraceValue, "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A null value makes LoadLicense use this machine's licence rather than a file's text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadLicense()
        {
            // The licence of this machine (its licence file).
            LoadLicense((String)null);
            m_IsLocalLicenseRead = true;
        }

        /// <summary>
        /// Value is a licence text from a file, or null for the machine's own licence. Every call
        /// replaces m_ApplicationSecurity and refreshes the code, the summary and the selected tab.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]     
        private void LoadLicense(String Value)
        {
            // Detaches the handlers from the previous instance, so a late answer to that instance
            // no longer reaches this Core.
            if (m_ApplicationSecurity != null)
            {
                m_ApplicationSecurity.ActivationCompleted -= m_ApplicationSecurity_ActivationCompleted;
                m_ApplicationSecurity.DeactivationCompleted -= m_ApplicationSecurity_DeactivationCompleted;
                m_ApplicationSecurity.ErrorOccurred -= m_ApplicationSecurity_ErrorOccurred;
            }
            m_ApplicationSecurity = new ApplicationSecurity(MainForm, Value);
            m_ApplicationSecurity.ActivationCompleted += new ApplicationSecurity.ActivationCompletedDelegate(m_ApplicationSecurity_ActivationCompleted);
            m_ApplicationSecurity.DeactivationCompleted += new ApplicationSecurity.ActivationCompletedDelegate(m_ApplicationSecurity_DeactivationCompleted);
            m_ApplicationSecurity.ErrorOccurred += new ApplicationSecurity.ErrorOccurredDelegate(m_ApplicationSecurity_ErrorOccurred);

            // Only the licence server's answer grants the licence's products.
            m_ApplicationSecurity.VerifyLicense();

            // ReadedLicense is taken only when StartStatus reports that the licence was read.
            CurrentLicense = m_ApplicationSecurity.StartStatus ? m_ApplicationSecurity.ReadedLicense : null;
            // Cleared first, so the details of an earlier licence do not stay visible when the new
            // one cannot be parsed.
            m_ClientSecurity.LicensePresent = false;
            if (CurrentLicense != null)
                m_ClientSecurity.GetInformation(CurrentLicense);

            // The registration code comes from ApplicationSecurity, whichever licence was loaded.
            txtRegCode.Text = m_ApplicationSecurity.CPUKeyCode;
            // Picks the summary text: a parsed licence shows its company, e-mail and expiry date.
            // Otherwise a null Value means the machine has no licence, and a file's text means
            // that file is not valid.
            if (m_ClientSecurity.LicensePresent)
                lblCodeInfo.Text = "License of " + m_ClientSecurity.Company + " (" + m_ClientSecurity.EMail + "), expires " + m_ClientSecurity.ExpDate.ToShortDateString() + ".";
            else if (Value == null)
                lblCodeInfo.Text = "This machine has no license: send the registration code to receive one.";
            else
                lblCodeInfo.Text = "The license is not valid.";
            ShowLicense();
        }

        /// <summary>
        /// The name selects an embedded resource; for example, "Registered" becomes
        /// "CyraNia.LicenseManager.Resources.Registered.bmp". The stream is left open because GDI+
        /// needs it for as long as the Bitmap lives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Bitmap LoadBitmap(String Name)
        {
            return new Bitmap(new System.IO.MemoryStream(Helper.GetResourceObject("CyraNia.LicenseManager.Resources." + Name + ".bmp")));
        }

        /// <summary>
        /// Queues Method without waiting for it to run. If the window has no handle yet, or no
        /// longer has one, the update is dropped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnMainForm(MethodInvoker Method)
        {
            // The licence client raises its events on its own thread.
            try
            {
                if (MainForm.IsHandleCreated)
                    MainForm.BeginInvoke(Method);
            }
            catch (InvalidOperationException)
            {
                // The window has closed meanwhile.
            }
        }

        /// <summary>
        /// Callers check that m_LicenseClient is not null first. The handlers are detached before
        /// sign-out, so events from the old client no longer reach this Core.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CloseLicenseClient()
        {
            m_LicenseClient.SignedIn -= m_LicenseClient_SignedIn;
            m_LicenseClient.SignInFailed -= m_LicenseClient_SignInFailed;
            m_LicenseClient.UserJoined -= m_LicenseClient_UserJoined;
            m_LicenseClient.MessageReceived -= m_LicenseClient_MessageReceived;
            if (m_LicenseClient.IsSignedIn)
                m_LicenseClient.SignOut();
            m_LicenseClient = null;
        }

        /// <summary>
        /// Needs m_ApplicationSecurity, so a LoadLicense call must come first. Products are listed
        /// from m_ClientSecurity and marked as granted from ApplicationSecurity, on the currently
        /// selected tab.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowLicense()
        {
            // Registered only when the licence server has granted the licence.
            bool granted = m_ApplicationSecurity.Licensed != null;
            lblRegistered.Visible = granted;
            lblUnregistered.Visible = !granted;
            btnDeactivate.Enabled = granted;
            ShowProducts(tcProducts.SelectedIndex, m_ClientSecurity.LicensePresent ? m_ClientSecurity.Products : null, new System.Collections.Generic.List<string>(m_ApplicationSecurity.Products));
        }

        /// <summary>
        /// A label is enabled when its text is in Listed, and gets the registered image when its
        /// text is in Granted. For example, a product that is listed but not granted shows enabled
        /// with the not-registered mark. A null list counts as empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowProducts(int Tab, System.Collections.Generic.List<string> Listed, System.Collections.Generic.List<string> Granted)
        {
            // A product of the licence shows enabled, a granted one with the registered mark.
            foreach (Label label in ProductLabels(Tab))
            {
                label.Enabled = Listed != null && Listed.Contains(label.Text);
                label.Image = Granted != null && Granted.Contains(label.Text) ? m_ComponentsRegistered : m_ComponentsNotRegistered;
            }
        }

        /// <summary>
        /// Maps tab index to label group. Index 4, any higher index, and -1 (no tab selected) all
        /// return the tab 4 group.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Label[] ProductLabels(int Tab)
        {
            switch (Tab)
            {
                case 0: return new Label[] { lblImgEdit, lblImgThumbnails, lblImgScan, lblImgBardecoder, lblImgAnnotations, lblImgBarCoder };
                case 1: return new Label[] { lblSLImgEdit, lblSLImgAnnotations, lblSLImgBarDecoder, lblSLImgThumbnails, lblSLImgBarCoder };
                case 2: return new Label[] { lblWPFImgEdit, lblWPFImgAnnotations, lblWPFImgScan, lblWPFImgBarDecoder, lblWPFImgThumbnails, lblWPFImgBarCoder };
                case 3: return new Label[] { lblWebImgEdit, lblWebImgAnnotations, lblWebImgScan, lblWebImgBarDecoder, lblWebImgThumbnails, lblWebImgBarCoder };
                default: return new Label[] { lblBlazorImgEdit, lblBlazorImgAnnotations, lblBlazorImgScan, lblBlazorImgBarDecoder, lblBlazorImgThumbnails, lblBlazorImgBarCoder };
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Set the control properties and MainForm before calling this. Every tab is reset to not
        /// licensed, then the machine's licence is read on the first call only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadLocalLicenseManager()
        {
            // The licence service's part shows with the Silverlight manager only.
            btnStartService.Visible = IsSilverlightManager;
            pbServerStatus.Visible = IsSilverlightManager;
            lblServerStatus.Visible = IsSilverlightManager;
            pbServerRegistration.Visible = IsSilverlightManager;

            // Every product starts not licensed; the local licence then shows on the selected tab.
            for (int tab = 0; tab < tcProducts.TabCount; tab++)
                ShowProducts(tab, null, null);
            if (!m_IsLocalLicenseRead)
                ReadLicense();
        }

        /// <summary>
        /// Presets the stopped look because m_IsServiceRunning starts false, and the timer updates
        /// the window only on a change. The first tick comes at once, then one every 2000 ms.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadLicenseManager()
        {
            LoadLocalLicenseManager();

            // Watches the licence service, and talks to it while it runs.
            pbServerStatus.Image = m_ServiceStopped;
            pbServerRegistration.Image = m_ServerNotRegistered;
            lblServerStatus.Text = "The license service is stopped.";
            m_CheckServiceTimer = new System.Threading.Timer(new TimerCallback(CheckServiceStatus), null, 0, 2000);
        }

        /// <summary>
        /// Activates the licence that the last LoadLicense call loaded. LoadLocalLicenseManager
        /// must have run first so that m_ApplicationSecurity exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Activate()
        {
            // The licence server answers through ActivationCompleted.
            lblCodeInfo.Text = "Activating...";
            m_ApplicationSecurity.ActivateLicense();
        }

        /// <summary>
        /// Like Activate, this needs m_ApplicationSecurity to exist and acts on the licence last
        /// loaded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Deactivate()
        {
            // The licence server answers through DeactivationCompleted.
            lblCodeInfo.Text = "Deactivating...";
            m_ApplicationSecurity.DeactivateLicense();
        }

        /// <summary>
        /// Platforms of a licence file. AttachedLicense maps them to tabs, and ASP_FORMS and
        /// ASP_MVC share tab 3.
        /// </summary>
        public enum LicenseType
        {
            WIN32,
            WPF,
            ASP_FORMS,
            ASP_MVC,
            JavaScript
        }

        /// <summary>
        /// The tab is switched before the file dialog opens, so it stays switched even if the
        /// dialog is cancelled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AttachedLicense(LicenseType licenseType)
        {
            // The tab of the licence's platform: Win32, WPF, Web (ASP.NET Forms and MVC), Blazor (JavaScript).
            switch (licenseType)
            {
                case LicenseType.WIN32: tcProducts.SelectedIndex = 0; break;
                case LicenseType.WPF: tcProducts.SelectedIndex = 2; break;
                case LicenseType.JavaScript: tcProducts.SelectedIndex = 4; break;
                default: tcProducts.SelectedIndex = 3; break;
            }
            LoadLicense();
        }

        /// <summary>
        /// Cancelling the dialog leaves the loaded licence unchanged. An error while reading the
        /// file is not caught here and reaches the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadLicense()
        {
            // A licence file, shown on the selected tab.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Load license";
                dialog.InitialDirectory = m_ApplicationPath;
                dialog.Filter = "License files (*.lst;*.lic;*.xml)|*.lst;*.lic;*.xml|All files (*.*)|*.*";
                if (dialog.ShowDialog(MainForm) == DialogResult.OK)
                    LoadLicense(System.IO.File.ReadAllText(dialog.FileName));
            }
        }

        /// <summary>
        /// Blocks the calling thread for up to 30 seconds while the service starts. Errors reach
        /// the caller: a missing service makes Status throw InvalidOperationException, and a start
        /// that does not finish in time throws a timeout exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartService()
        {
            using (ServiceController service = new ServiceController(m_ServiceName))
            {
                if (service.Status != ServiceControllerStatus.Running)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
            // Refreshes the window now instead of waiting up to two seconds for the next tick.
            CheckServiceStatus(null);
        }

        /// <summary>
        /// Stops the service if it is not already stopped, then starts it, waiting up to 30 seconds
        /// for each step on the calling thread. Any failure, such as a missing service or a
        /// timeout, is logged instead of thrown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RestartServer()
        {
            try
            {
                using (ServiceController service = new ServiceController(m_ServiceName))
                {
                    if (service.Status != ServiceControllerStatus.Stopped)
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    }
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
            catch (Exception ex)
            {
                FlushErrorLog(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Any failure, for example when the IIS configuration cannot be opened, is logged instead
        /// of thrown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RestartAppPool()
        {
            try
            {
                // The product's application pools (the setup names them "IC ...").
                ServerManager manager = new ServerManager();
                foreach (ApplicationPool pool in manager.ApplicationPools)
                {
                    // Case-sensitive prefix test: any pool whose name begins with these two
                    // letters is recycled.
                    if (pool.Name.StartsWith("IC"))
                        pool.Recycle();
                }
            }
            catch (Exception ex)
            {
                FlushErrorLog(ex.Message, ex.StackTrace);
            }
        }

        #endregion
    }
}
