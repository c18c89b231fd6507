namespace CyraNia.Blazor.ImgThumbnails
{
	/// <summary>
	/// One thumbnail as the script describes it. ID matches it to the script's thumbnail, Index is its
	/// page position, and ThumbnailSource its image (or, prefixed "[ICRequest]", a chunk descriptor).
	/// </summary>
	public class ICThumbnailObject
	{
		string id;
		int index;
		string thumbnailSource;
		public string ID { get => id; set => id = value; }
		public int Index { get => index; set => index = value; }
		public string ThumbnailSource { get => thumbnailSource; set => thumbnailSource = value; }
	}
}
