using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// A class representing a thumbnail of the current document to build a viewer.
    /// </summary>
    [DataContract(Name = "ICImageThumbnailsValues", Namespace = "urn:ic.vendor.example")]
    public class ICImageThumbnailsValues
    {
        /// <summary>
        /// Every count and size below starts at 0, and the serializer leaves them at 0 when a
        /// member is missing, so 0 can mean either not set or truly zero.
        /// </summary>
        private int thumbnailWidth = 0;
        private int thumbnailHeight = 0;
        /// <summary>
        /// The image travels as a string in this contract, so its size adds directly to the
        /// exchanged payload.
        /// </summary>
        private string thumbnailImage = string.Empty;
        /// <summary>
        /// Item and offset are separate values, so for example item 5 may be sent with offset 0;
        /// the code here keeps no relation between them.
        /// </summary>
        private int thumbnailItem = 0;
        private int thumbnailOffset = 0;
        /// <summary>
        /// TotalThumbnails and ImageThumbnailsCount are independent fields with no check that
        /// either matches the other or the list below.
        /// </summary>
        private int totalThumbnails = 0;
        /// <summary>
        /// The list may be empty and may hold duplicate or out-of-range numbers; nothing here
        /// filters it.
        /// </summary>
        private List<int> thumbnailsToLoad = new List<int>();
        /// <summary>
        /// This true default is lost on deserialization when the member is absent, leaving
        /// annotations off.
        /// </summary>
        private bool drawAnnotations = true;
        private int imageThumbnailsCount = 0;

        /// <summary>
        /// Gets or sets the Width of a thumbnail.
        /// </summary>
        /// <value>
        /// Value of the Width of the thumbnail.
        /// </value>
        [DataMember]
        public int ThumbnailWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return thumbnailWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { thumbnailWidth = value; }
        }

        /// <summary>
        /// Gets or sets the Height of a thumbnail.
        /// </summary>
        /// <value>
        /// Value of the Height of the thumbnail.
        /// </value>
        [DataMember]
        public int ThumbnailHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return thumbnailHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { thumbnailHeight = value; }
        }

        /// <summary>
        /// Gets or sets the thumbnail image.
        /// </summary>
        /// <value>
        /// Value of the thumbnail.
        /// </value>
        [DataMember]
        public string ThumbnailImage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return thumbnailImage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { thumbnailImage = value; }
        }

        /// <summary>
        /// Gets or sets the page number of the Thumbnail in the document.
        /// </summary>
        /// <value>
        /// The value of thepage number.
        /// </value>
        [DataMember]
        public int ThumbnailItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return thumbnailItem; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { thumbnailItem = value; }
        }

        /// <summary>
        /// Gets or sets the Thumbnail position offset.
        /// </summary>
        /// <value>
        /// The value of the Thumbnail offset.
        /// </value>
        [DataMember]
        public int ThumbnailOffset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return thumbnailOffset; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { thumbnailOffset = value; }
        }

        /// <summary>
        /// Gets or sets the Total number of thumbnail.
        /// </summary>
        /// <value>
        /// The value of the Total number of thumbnail.
        /// </value>
        [DataMember]
        public int TotalThumbnails
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return totalThumbnails; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { totalThumbnails = value; }
        }

        /// <summary>
        /// Gets or sets the Thumbnails to load.
        /// </summary>
        /// <value>
        /// The list of the  Thumbnails to load.
        /// </value>
        [DataMember]
        public List<int> ThumbnailsToLoad
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return thumbnailsToLoad; }
            // The setter accepts null, so code reading ThumbnailsToLoad after a set or a
            // deserialization must allow for it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { thumbnailsToLoad = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [annotations should be draw on the thumbnail].
        /// </summary>
        /// <value>
        ///   <c>true</c> if Annotations should be draw on the thumbnail; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool DrawAnnotations
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return drawAnnotations; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { drawAnnotations = value; }
        }

        /// <summary>
        /// Gets or sets the image thumbnails count.
        /// </summary>
        /// <value>
        /// The image thumbnails count.
        /// </value>
        [DataMember]
        public int ImageThumbnailsCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageThumbnailsCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { imageThumbnailsCount = value; }
        }
    }
}
