/*
 * Runs the licence manager window on an STA thread, handing it the command-line arguments it reads
 * for its flags.
 */
using System;
using System.Windows.Forms;
namespace CyraNia.LicenseManager
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmLicenseManager(args));
        }
    }
}
