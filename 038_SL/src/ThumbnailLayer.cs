/*
 * Layer handler kind that also produces a bitmap thumbnail of itself.
 */
using System.Windows.Media.Imaging;

internal abstract class ThumbnailLayer : LayerHandler
{
	internal abstract BitmapSource CreateThumbnail();
}
