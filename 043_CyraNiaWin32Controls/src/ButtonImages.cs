using System.Drawing;

namespace CyraNia.Win32.Controls
{
    /// <summary>
    /// The button images of the controls. The art is not in the first commit: each image is a blank
    /// (transparent) placeholder of the size its button shows.
    /// </summary>
    internal static class ButtonImages
    {
        #region Properties

        // The annotation toolbar's 48x44 buttons.
        internal static Bitmap StrongDriveAnnotations { get { return Blank(32); } }
        internal static Bitmap NiceFlag { get { return Blank(32); } }
        internal static Bitmap StrongEllipse { get { return Blank(32); } }
        internal static Bitmap StrongHide { get { return Blank(32); } }
        internal static Bitmap StrongHighlight { get { return Blank(32); } }
        internal static Bitmap StrongStamp { get { return Blank(32); } }

        #endregion Properties

        #region Methods

        // The status bar's 24x24 buttons and loaded-status icon.
        internal static Bitmap Next() { return Blank(16); }
        internal static Bitmap Previous() { return Blank(16); }
        internal static Bitmap warning() { return Blank(16); }
        internal static Bitmap ok() { return Blank(16); }

        private static Bitmap Blank(int size)
        {
            return new Bitmap(size, size);
        }

        #endregion Methods
    }
}
