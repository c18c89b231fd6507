// Stand-in for the Windows service control manager as System.ServiceProcess.ServiceController reaches it:
// Mono's ServiceController implements nothing off Windows. Compiled into the programs that start or restart
// a Windows service (the licence manager, the licence installer), where it takes the framework class's place
// (CS0436). A service is installed when a file named after it stands in the folder CyraNia.Services under the
// temporary folder; the file holds its status (Running or Stopped). Start and Stop set that status; no
// process stands behind it.
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    internal sealed class ServiceController : IDisposable
    {
        private readonly string m_File;

        public ServiceController(string name)
        {
            ServiceName = name;
            m_File = Path.Combine(Path.Combine(Path.GetTempPath(), "CyraNia.Services"), name);
        }

        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status
        {
            get
            {
                if (!File.Exists(m_File))
                    throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
                return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(m_File).Trim());
            }
        }

        public void Start()
        {
            if (Status != ServiceControllerStatus.Stopped)
                throw new InvalidOperationException("Cannot start service " + ServiceName + " on computer '.'.");
            File.WriteAllText(m_File, ServiceControllerStatus.Running.ToString());
        }

        public void Stop()
        {
            if (Status == ServiceControllerStatus.Stopped)
                throw new InvalidOperationException("Cannot stop " + ServiceName + " service on computer '.'.");
            File.WriteAllText(m_File, ServiceControllerStatus.Stopped.ToString());
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            WaitForStatus(desiredStatus, TimeSpan.MaxValue);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime start = DateTime.UtcNow;
            while (Status != desiredStatus)
            {
                if (timeout != TimeSpan.MaxValue && DateTime.UtcNow - start > timeout)
                    throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }

        public void Dispose()
        {
        }
    }
}
