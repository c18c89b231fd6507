/*
 * Abstract annotation base; every concrete subclass must supply its default stamp bitmap.
 */
using System.Windows.Media.Imaging;
using System.Windows;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
    public abstract class ICImageAnnotation:ICAnnotationObject
    {

        abstract internal BitmapSource GetDefaultStamp();

    }
}
