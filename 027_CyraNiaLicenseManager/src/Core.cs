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
    /// Manages the licensing state shown in the license manager window. Fields marked static are
    /// shared by every Core instance in the process, so a second instance sees and replaces the
    /// same client, timer and path.
    /// </summary>
    public class Core
    {
        #region Private Declarations

        /// <summary>
        /// Static, so only one client exists per process. Creating a second Core shares this client
        /// rather than opening another one.
        /// </summary>
        private static Client m_LicenseClient = null;
        private ClientSecurity m_ClientSecurity = null;
        /// <summary>
        /// Static for the same reason as the client. Only one timer can be held here, and assigning
        /// a new one drops the reference to the old one without disposing it.
        /// </summary>
        private static System.Threading.Timer m_CheckServiceTimer = null;
        private Bitmap m_ComponentsRegistered;
        private Bitmap m_ComponentsNotRegistered;
        private Bitmap m_ServerNotRegistered;
        private Bitmap m_ServerRegistered;
        private Bitmap m_ServiceStopped;
        private Bitmap m_ServiceRunning;

        private bool m_IsServiceRunning = false;
        /// <summary>
        /// Static flag that pairs with the static timer. It is shared across instances, so any
        /// instance that reads or sets it affects all of them.
        /// </summary>
        private static bool m_TimerWorking = false;
        private ApplicationSecurity m_ApplicationSecurity = null;
        /// <summary>
        /// Evaluated once, when the type is first initialized, and not refreshed afterwards.
        /// Concatenating with an empty string always yields a non-null string, because C# treats a
        /// null operand of string concatenation as empty.
        /// </summary>
        private static string m_ApplicationPath = Application.StartupPath + "";
        /// <summary>
        /// Per-instance flag, unlike the static client and timer. A new Core starts with it set to
        /// false even if another instance has already read the local license.
        /// </summary>
        private bool m_IsLocalLicenseRead = false;

        #endregion

        #region Public Declarations

        /// <summary>
        /// Public static and writable from anywhere, so one assignment changes the value for every
        /// instance in the process.
        /// </summary>
        public static bool IsInDebugMode = false;
        	
        #endregion

        #region Contructors

        /// <summary>
        /// NoInlining keeps this member as its own stack frame. Calls such as
        /// Assembly.GetCallingAssembly and stack traces then report the real caller rather than an
        /// inlined site. Every member of this class carries the attribute, so removing it from one
        /// changes what that member reports as its caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Core(object Request)
        {
            
        }

        #endregion
        
        #region Private Functions

        /// <summary>
        /// Takes the calling assembly as its input. That result depends on the NoInlining
        /// attributes across the class staying in place, since inlining would change which assembly
        /// appears as the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Boolean IsAllowed(System.Reflection.Assembly CallingAssembly)
        {
            return true;
        }

        #endregion

        #region Public Properties

        public System.Windows.Forms.Form MainForm
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int ServerPort
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 0; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.PictureBox pbServerStatus
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblServerStatus
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblImgScan
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblImgBardecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblSLImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblSLImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblSLImgBarDecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblSLImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblSLImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWPFImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWPFImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWPFImgScan
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWPFImgBarDecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWPFImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWPFImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWebImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWebImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWebImgScan
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWebImgBarDecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWebImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblWebImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblBlazorImgEdit
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblBlazorImgAnnotations
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblBlazorImgScan
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblBlazorImgBarDecoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblBlazorImgThumbnails
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblBlazorImgBarCoder
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblRegistered
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblUnregistered
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Label lblCodeInfo
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.LinkLabel lbAttachedLicense
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.LinkLabel lbLoadLicense
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.TextBox txtRegCode
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Button btnStartService
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Button btnActivate
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.Button btnDeactivate
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.TabControl tcProducts
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public System.Windows.Forms.PictureBox pbServerRegistration
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Boolean IsDeployment
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Boolean IsSilverlightManager
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return true; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public String CurrentLicense
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        #endregion

        #region Private Methods

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_ApplicationSecurity_ErrorOccurred(String ExceptionRaised, String ExceptionStackTrace)
        {
                        
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_ApplicationSecurity_ActivationCompleted(object sender, Boolean Status, String Message)
        {
                   
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_ApplicationSecurity_DeactivationCompleted(object sender, Boolean Status, String Message)
        {
                      
        }

        /// <summary>
        /// The parameter is an Object state, which matches the TimerCallback signature used by
        /// System.Threading.Timer. Such callbacks run on thread-pool threads, not the UI thread, so
        /// any form or control touched here must be reached through Invoke or BeginInvoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckServiceStatus(Object state)
        {
               
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartServerCommunication()
        {
                  
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_SignedIn(object sender, EventArgs e)
        {
                       
        }

        /// <summary>
        /// The handlers named m_LicenseClient_* follow the object_Event naming pattern. The client
        /// may raise them off the UI thread, so controls exposed by this class should not be
        /// updated directly from them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_SystemEvent(object sender, ClientEventArgs e)
        {
            
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_UserJoined(object sender, MessageEventArgs e)
        {
           
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DisplayLicenseValues(SecurityMessage message)
        {
                            
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_MessageReceived(object sender, MessageEventArgs e)
        {
            
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_LicenseClient_SignInFailed(object sender, ClientEventArgs e)
        {
            
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ManagerError()
        {
            
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClearLicenseValues()
        {
         
        }

        /// <summary>
        /// Public entry point for shutting down. The static client and timer outlive any single
        /// Core instance, so a later instance shares those same objects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CloseLicenseManager()
        {
            
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
        private void FlushErrorLog(String ExceptionValue, String StackTraceValue)
        {

        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadLicense()
        {
                      
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]     
        private void LoadLicense(String Value)
        {
            
        }
        #endregion

        #region Public Methods

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadLocalLicenseManager()
        {
                       
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadLicenseManager()
        {
                       
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Activate()
        {
                      
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Deactivate()
        {
                        
        }

        /// <summary>
        /// The members have no explicit values, so they take 0 through 4 in declaration order:
        /// WIN32 is 0 and JavaScript is 4. Inserting or reordering members shifts those numbers,
        /// which breaks any stored or transmitted integer form.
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
        /// Accepts any LicenseType value. A cast integer outside 0 to 4 is still a legal argument
        /// in C#, because enums are not range-checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AttachedLicense(LicenseType licenseType)
        {
            
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadLicense()
        {
       
        }

        /// <summary>
        /// Public and reached from the UI. Starting a Windows service through System.ServiceProcess
        /// normally requires administrative rights, and a missing service raises
        /// InvalidOperationException from ServiceController.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartService()
        {

        }

        /// <summary>
        /// Private. Stopping and then starting a Windows service through ServiceController requires
        /// waiting for each status change in turn, because issuing Start while the service is still
        /// stopping fails.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RestartServer()
        {
            
        }

        /// <summary>
        /// Application pools are managed through Microsoft.Web.Administration's ServerManager,
        /// which requires administrative rights. Changes made through CommitChanges are written to
        /// the server configuration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RestartAppPool()
        {
           
        }

        #endregion
    }
}
