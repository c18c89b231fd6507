// Stand-in for Silverlight's BitmapImage.SetSource(Stream), which WPF's BitmapImage lacks.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public static class BitmapImageExtensions
    {
        public static void SetSource(this BitmapImage image, Stream streamSource)
        {
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = streamSource;
            image.EndInit();
        }
    }
}
