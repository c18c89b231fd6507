namespace CyraNia.Win32.ImageEditor
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The editor's start (missing from the first commit).
    /// </summary>
    internal static class Program
    {
        [STAThread()]
        internal static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
