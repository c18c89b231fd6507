/*
 * Declares native Win32 entry points for global atom tables and system-wide hotkeys, plus a sealed
 * type holding four private translation offsets.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CyraNia.WPF.ImgEdit
{
    #region root_namespace_classes

    internal sealed partial class ICWindowInteropHelper
    {
        /// <summary>
        /// CharSet.Auto binds to the Unicode GlobalAddAtomW on current Windows; a zero return means
        /// failure, with the cause available from Marshal.GetLastWin32Error.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        internal static extern int GlobalAddAtom(string lpString);

        /// <summary>
        /// Win32 returns zero on success and the atom itself on failure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern ushort GlobalDeleteAtom(int atom);

        /// <summary>
        /// Returns false if another registration already owns the same key and modifier
        /// combination.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern bool RegisterHotKey(IntPtr hWnd, int id, MODKEY fsModifiers, System.Windows.Forms.Keys vk);

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }

    #endregion

    #region common_namespace_extensions

    internal sealed class TranslateTransformICExtension
    {
        private double tX;

        private double tY;

        private double tXLinear;

        private double tYLinear;
    }    

    #endregion
}
