/*
 * Holds internal helper types for the image view: a rotate-settings holder of four private
 * integers and an abstract drawable base.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace CyraNia.WPF.ImgEdit
{
    #region common_namespace_extensions

    internal sealed class ICImageRotateArguments
    {
        private int angle;

        private int background;

        private int color;

        private int cropped;
    }

    #endregion

    #region common_namespace_abstract_members    

    abstract class ICImageViewDrawableBase : ICImageViewElement
    {
        /// <summary>
        /// Each concrete subclass must return its rendered content as a WPF BitmapSource.
        /// </summary>
        internal abstract BitmapSource GetImage();
    }

    #endregion
}
