using System;
using Microsoft.Win32;

namespace CyraNia.Utilities.ServiceController
{
    /// <summary>
    /// Watches and drives one Windows service by name (the scan engine keeps the WIA service
    /// running with it). Each state is read fresh from the service control manager.
    /// </summary>
    public class WSMonitor
    {
        private readonly System.ServiceProcess.ServiceController m_Service;

        public WSMonitor(string serviceName)
        {
            m_Service = new System.ServiceProcess.ServiceController(serviceName);
        }

        public bool IsDisabled
        {
            get { return m_Service.StartType == System.ServiceProcess.ServiceStartMode.Disabled; }
        }

        public bool IsStopped
        {
            get { m_Service.Refresh(); return m_Service.Status == System.ServiceProcess.ServiceControllerStatus.Stopped; }
        }

        public bool IsPaused
        {
            get { m_Service.Refresh(); return m_Service.Status == System.ServiceProcess.ServiceControllerStatus.Paused; }
        }

        public bool IsRunning
        {
            get { m_Service.Refresh(); return m_Service.Status == System.ServiceProcess.ServiceControllerStatus.Running; }
        }

        /// <summary>
        /// Sets a disabled service to start on demand (needs administrator rights).
        /// </summary>
        public void Enable()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + m_Service.ServiceName, true))
                key.SetValue("Start", 3, RegistryValueKind.DWord);
        }

        public void Start()
        {
            m_Service.Start();
            m_Service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
        }

        public void Resume()
        {
            m_Service.Continue();
            m_Service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
        }
    }
}
