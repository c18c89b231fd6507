using System;
using Microsoft.Win32;

namespace IC.Installer
{
  /// <summary>
  /// IIS versions as major * 10 + minor, so that they compare in release order.
  /// </summary>
  public enum IISFullVersion
  {
    Unknown = 0,
    IIS6 = 60,
    IIS7 = 70,
    IIS75 = 75,
    IIS8 = 80,
    IIS85 = 85,
    IIS10 = 100
  }

  /// <summary>
  /// Finds the installed IIS version from the InetStp key that IIS setup writes.
  /// </summary>
  public static class InternetInformationServicesDetection
  {
    /// <summary>
    /// Unknown when IIS is not installed.
    /// </summary>
    public static IISFullVersion IISInstalledVersion
    {
      get
      {
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\InetStp"))
        {
          if (key == null)
            return IISFullVersion.Unknown;

          return (IISFullVersion)(Convert.ToInt32(key.GetValue("MajorVersion", 0)) * 10 + Convert.ToInt32(key.GetValue("MinorVersion", 0)));
        }
      }
    }
  }
}
