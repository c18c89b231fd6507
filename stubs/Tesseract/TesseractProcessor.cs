// Stand-in for the Tesseract wrapper `CyraNia.OCREngine.TesseractProcessor` whose version 058's
// ImageManagerService reads at start (the wrapper is not in the tree). It asks Debian's tesseract
// command-line engine, which the OCR stand-in beside this file runs, for its version.
using System.Diagnostics;

namespace CyraNia.OCREngine
{
    public static class TesseractProcessor
    {
        public static string Version
        {
            get
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("tesseract", "--version");
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                using (Process engine = Process.Start(startInfo))
                {
                    string output = engine.StandardOutput.ReadToEnd() + engine.StandardError.ReadToEnd();
                    engine.WaitForExit();
                    return output.Split('\n')[0].Trim();
                }
            }
        }
    }
}
