/*
 * Declares a class whose only state is one private object-typed field.
 */
using CyraNia.Imaging;

namespace CyraNia.WPF.ImgEdit
{
#pragma warning disable 1591

    public class ICIndexContentSettings
    {
        private object _IndexContentInfo;
    }
#pragma warning restore 1591
}
