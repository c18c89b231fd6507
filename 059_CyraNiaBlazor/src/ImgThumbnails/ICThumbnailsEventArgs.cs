namespace CyraNia.Blazor.ImgThumbnails
{
	/// <summary>
	/// Contains event data for the thumbnail events.
	/// </summary>
	public class ICThumbnailsEventArgs : EventArgs
	{
		ICThumbnailObject thumbnailObject;
		public ICThumbnailObject ThumbnailObject { get => thumbnailObject; set => thumbnailObject = value; }
	}
}
