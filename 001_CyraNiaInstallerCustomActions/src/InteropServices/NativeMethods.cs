using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IC.Installer.InteropServices
{
  public static class SafeNativeMethods
  {
    [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr FindWindow(IntPtr lpClassName, string lpWindowName);

    /// <summary>
    /// Handle of the top-level window with this caption, or zero if there is none.
    /// </summary>
    public static IntPtr FindWindowByCaption(IntPtr zeroOnly, string lpWindowName)
    {
      // user32 is there only on Windows; under Mono the windows are the process's own forms.
      if (Environment.OSVersion.Platform != PlatformID.Win32NT)
      {
        foreach (Form form in Application.OpenForms)
        {
          if (form.Text == lpWindowName)
            return form.Handle;
        }
        return IntPtr.Zero;
      }
      return FindWindow(zeroOnly, lpWindowName);
    }
  }

  public static class NativeMethods
  {
    /// <summary>
    /// Runs the program with the arguments, without a window, and waits until it ends.
    /// </summary>
    public static void StartProcess(string fileName, string arguments)
    {
      ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
      startInfo.UseShellExecute = false;
      startInfo.CreateNoWindow = true;

      using (Process process = Process.Start(startInfo))
      {
        process.WaitForExit();
      }
    }
  }
}
