/*
 * Declares Win32 queries for the screen position and time of the last message retrieved by the
 * calling thread.
 */
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DllImports
{
    public class user32
    {
        [DllImport("user32.dll", ExactSpelling = true)]
        public static extern int GetMessagePos();
        
        [DllImport("user32.dll", ExactSpelling = true)]        
        public static extern int GetMessageTime();
    }
}
