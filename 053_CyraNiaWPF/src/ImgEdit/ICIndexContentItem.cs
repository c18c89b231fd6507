/*
 * Declares a class whose only state is one private field typed as object.
 */
namespace CyraNia.WPF.ImgEdit
{
#pragma warning disable 1591

    public class ICIndexContentItem
    {
        private object _description;
    }
#pragma warning restore 1591
}
