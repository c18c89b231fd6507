using CyraNia.LicenseCore;
using System;
using System.Threading;
using System.Windows.Forms;

namespace CyraNia.LicenseManager
{
    public partial class frmLicenseManager : Form
    {
        /// <summary>
        /// Kept as a field so the service thread stays reachable after the handler that starts it
        /// returns.
        /// </summary>
        private Thread m_ServiceThread;
        private bool m_IsDeployment;
        private bool m_IsInDebugMode;
        private string m_ApplicationPath;
        public frmLicenseManager(string[] args) { }
        private void btnActivate_Click(object sender, EventArgs e) { }
        private void btnDeactivate_Click(object sender, EventArgs e) { }
        private void lbAttachedLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) { }
        private void lbLoadLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) { }
        private void btnStartService_Click(object sender, EventArgs e) { }
        private void btnClose_Click(object sender, EventArgs e) { }
        private void frmLicenseManager_FormClosing(object sender, FormClosingEventArgs e) { }
        /// <summary>
        /// Takes the message and stack trace as separate strings rather than the exception object.
        /// </summary>
        private void FlushErrorLog(string ExceptionValue, string StackTraceValue) { }
    }
}
